// Stand-in for the Unity engine (not Unity's code): coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float waitUntil;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return !_predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return _predicate(); } }
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> _running = new List<Coroutine>();

		public static void Clear() { _running.Clear(); }

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, root = routine };
			if (routine == null || !owner.gameObject.activeInHierarchy)
			{
				if (routine != null) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); }
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			_running.Add(co);
			// Advance runs the routine to its first yield at once, so one started from Update is
			// resumed after a yield of null by Coroutines.Step later in that same frame, where
			// Unity resumes it in the next frame.
			Advance(co);
			return co;
		}

		/// <summary>Runs the coroutine up to its next yield.</summary>
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				var cur = top.Current;
				if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { co.stack.Push((IEnumerator)cur); continue; }
				co.wait = cur;
				var w = cur as WaitForSeconds;
				if (w != null) { co.waitUntil = Time.time + w.seconds; }
				return;
			}
		}

		static void Finish(Coroutine co) { co.done = true; _running.Remove(co); }

		static bool Ready(Coroutine co)
		{
			var w = co.wait;
			// Unity resumes WaitForEndOfFrame at the end of the current frame; here it is ready at
			// the next Coroutines.Step, just like a yield of null.
			if (w == null || w is WaitForEndOfFrame) { return true; }
			if (w is WaitForSeconds) { return Time.time + 1e-4f >= co.waitUntil; }
			if (w is CustomYieldInstruction) { return !((CustomYieldInstruction)w).keepWaiting; }
			if (w is Coroutine) { return ((Coroutine)w).done; }
			return true;
		}

		public static void Step()
		{
			foreach (var co in _running.ToArray())
			{
				if (co.done) { continue; }
				if (co.owner._destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
				bool ready;
				try { ready = Ready(co); }
				catch (Exception e) { Debug.LogException(e); Finish(co); continue; }
				if (ready) { Advance(co); }
			}
		}

		public static void Stop(Coroutine co) { if (co != null) { Finish(co); } }
		public static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var co in _running.ToArray()) { if (co.owner == owner && co.root == routine) { Finish(co); } }
		}
		public static void StopAll(MonoBehaviour owner)
		{
			foreach (var co in _running.ToArray()) { if (ReferenceEquals(co.owner, owner)) { Finish(co); } }
		}
	}
}
