// Stand-in for the Unity engine (not Unity's code): animators keep the state played and their
// parameters; a clip's animation events call their method on the animator's object when the clip
// time passes them (the host gives each clip its length and events, as the animation assets do);
// its local position curves move the object while it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public bool loop;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationClip() { }
		/// <summary>A clip of the given length; with an event name, that method is called when it ends.</summary>
		public AnimationClip(string name, float length, string endEvent = null, bool loop = false)
		{
			this.name = name;
			this.length = length;
			this.loop = loop;
			if (endEvent != null) { events.Add(new AnimationEvent { time = length, functionName = endEvent }); }
		}

		[NonSerialized] internal readonly List<(string path, string property, AnimationCurve curve)> _curves = new List<(string, string, AnimationCurve)>();

		/// <summary>Animates a property of the object at the path; here the Transform's localPosition.x, .y or .z.</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			_curves.Add((relativePath, propertyName, curve));
		}

		internal void Sample(GameObject go, float time)
		{
			foreach (var (path, property, curve) in _curves)
			{
				var t = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
				if (t == null) { continue; }
				var p = t.localPosition;
				var v = curve.Evaluate(time);
				if (property == "localPosition.x") { p.x = v; } else if (property == "localPosition.y") { p.y = v; } else if (property == "localPosition.z") { p.z = v; }
				t.localPosition = p;
			}
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through its keys, straight between them (as AnimationCurve.Linear makes).</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		public float Evaluate(float time)
		{
			if (keys.Length == 0) { return 0; }
			if (time <= keys[0].time) { return keys[0].value; }
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					var a = keys[i - 1];
					var b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>Plays clips over time for Animator and Animation.</summary>
	public abstract class ClipPlayer : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		/// <summary>The clip played when the object becomes active, as an animator's entry state.</summary>
		public string defaultClip;
		public float speed = 1f;
		[NonSerialized] internal AnimationClip _current;
		[NonSerialized] internal float _time;
		[NonSerialized] internal bool _wasActive;

		protected ClipPlayer() { AnimationClock.Add(this); }

		public string currentClip { get { return _current == null ? null : _current.name; } }

		internal bool PlayClip(string name, float normalizedTime)
		{
			var clip = clips.Find(c => c.name == name);
			if (clip == null) { Debug.LogWarning(GetType().Name + " on " + gameObject.name + ": no clip '" + name + "'"); return false; }
			_current = clip;
			_time = normalizedTime * clip.length;
			_playing = true;
			return true;
		}
		[NonSerialized] internal bool _playing;

		internal void Step(float dt)
		{
			if (_destroyed || gameObject == null || gameObject._isAsset) { return; }
			bool active = enabled && gameObject.activeInHierarchy;
			if (active && !_wasActive && defaultClip != null && !(_playing && _current != null && _current.name != defaultClip)) { PlayClip(defaultClip, 0); }
			_wasActive = active;
			if (!active || !_playing || _current == null) { return; }
			var clip = _current;
			var before = _time;
			_time += dt * speed;
			clip.Sample(gameObject, Mathf.Min(_time, clip.length));
			foreach (var e in clip.events.ToArray())
			{
				if (e.time > before && e.time <= _time + 1e-5f && _current == clip)
				{
					gameObject.SendMessage(e.functionName);
				}
			}
			if (_time >= clip.length && _current == clip)
			{
				if (clip.loop) { _time -= clip.length; }
				else { _time = clip.length; _playing = false; }
			}
		}
	}

	internal static class AnimationClock
	{
		static readonly List<ClipPlayer> _players = new List<ClipPlayer>();
		public static void Add(ClipPlayer p) { _players.Add(p); }
		public static void Clear() { _players.Clear(); }
		public static void Step(float dt)
		{
			_players.RemoveAll(p => p._destroyed);
			foreach (var p in _players.ToArray()) { p.Step(dt); }
		}
	}

	public class AnimatorStateInfo
	{
		internal string _name;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return _name == name; }
	}

	public class Animator : ClipPlayer
	{
		[NonSerialized] readonly Dictionary<string, object> _params = new Dictionary<string, object>();
		public void Play(string stateName) { PlayClip(stateName, 0); }
		public void Play(string stateName, int layer) { PlayClip(stateName, 0); }
		public void Play(string stateName, int layer, float normalizedTime) { PlayClip(stateName, float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime); }
		public void StopPlayback() { _playing = false; }
		public void SetFloat(string name, float value) { _params[name] = value; }
		public void SetBool(string name, bool value) { _params[name] = value; }
		public void SetInteger(string name, int value) { _params[name] = value; }
		/// <summary>A trigger plays the clip of the same name when there is one.</summary>
		public void SetTrigger(string name) { _params[name] = true; if (clips.Exists(c => c.name == name)) { PlayClip(name, 0); } }
		public float GetFloat(string name) { object v; return _params.TryGetValue(name, out v) ? (float)v : 0f; }
		public bool GetBool(string name) { object v; return _params.TryGetValue(name, out v) && (bool)v; }
		public int GetInteger(string name) { object v; return _params.TryGetValue(name, out v) ? (int)v : 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { _name = currentClip, normalizedTime = _current == null ? 0 : _time / _current.length };
		}
	}

	public class Animation : ClipPlayer
	{
		public bool Play() { return defaultClip != null && PlayClip(defaultClip, 0); }
		public bool Play(string animation) { return PlayClip(animation, 0); }
		public void Stop() { _playing = false; }
		public bool isPlaying { get { return _playing; } }
		public bool IsPlaying(string name) { return _playing && currentClip == name; }
	}
}
