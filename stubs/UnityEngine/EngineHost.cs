// Stand-in for the Unity engine (not Unity's code): the player loop. The host registers scene
// builders, loads the first scene and calls Frame(); scripts get Unity's life cycle from here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
		static readonly List<Component> _pendingAwake = new List<Component>();
		static readonly List<(Object obj, float time)> _destroyQueue = new List<(Object, float)>();
		static string _pendingScene;
		static int _order;
		static bool _loading;

		/// <summary>True while the host builds prefabs and assets: objects made then are not in a scene.</summary>
		public static bool CreatingAssets;
		/// <summary>Each frame lasts 1/30 s.</summary>
		public const float FrameTime = 1f / 30f;
		public static readonly List<string> Errors = new List<string>();
		public static event Action<string> Log;
		/// <summary>Called once a frame after the scripts, so the host can feed and clear input.</summary>
		public static event Action AfterFrame;

		public static void RegisterScene(string name, Action builder) { _builders[name] = builder; }
		public static bool HasScene(string name) { return _builders.ContainsKey(name); }

		internal static void Write(string line, bool error)
		{
			if (error) { Errors.Add(line); }
			if (Log != null) { Log(line); } else { Console.WriteLine(line); }
		}

		/// <summary>Destroys every object, the kept ones too, and clears time, input and scene events.</summary>
		public static void Reset()
		{
			foreach (var go in _objects.ToArray()) { if (go.transform.parent == null) { DestroyNow(go); } }
			_objects.Clear();
			_pendingAwake.Clear();
			_destroyQueue.Clear();
			_pendingScene = null;
			Coroutines.Clear();
			Physics2DWorld.Clear();
			SceneManager.ClearEvents();
			Time.Reset();
			Input.Clear();
			Errors.Clear();
			AnimationClock.Clear();
			UI.Layouts.Clear();
		}

		internal static void Register(GameObject go)
		{
			go._order = _order++;
			if (!go._isAsset) { _objects.Add(go); }
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			return _objects.Where(o => !o._destroyed).ToArray();
		}

		internal static void ComponentAdded(Component c)
		{
			var go = c.gameObject;
			if (c is Collider2D || c is Rigidbody2D) { Physics2DWorld.Add(c); }
			if (go._isAsset || !go.activeInHierarchy) { return; }
			if (_loading) { _pendingAwake.Add(c); return; }
			AwakeAndEnable(c);
		}

		static void AwakeAndEnable(Component c)
		{
			if (c._destroyed || !c.gameObject.activeInHierarchy) { return; }
			if (!c._awoken)
			{
				c._awoken = true;
				if (c is MonoBehaviour) { Messages.Invoke(c, "Awake", null); }
			}
			if (c._destroyed || !c.gameObject.activeInHierarchy) { return; }
			var b = c as Behaviour;
			if (b != null && b._enabled && c is MonoBehaviour) { Messages.Invoke(c, "OnEnable", null); }
			var audio = c as AudioSource;
			if (audio != null && audio._enabled && audio.playOnAwake && audio.clip != null) { audio.Play(); }
		}

		/// <summary>An object became active in the hierarchy: Awake the first time, then OnEnable.</summary>
		internal static void Activate(GameObject go)
		{
			foreach (var t in go.transform.SelfAndDescendants().ToList())
			{
				if (!t.gameObject.activeInHierarchy) { continue; }
				foreach (var c in t.gameObject._components.ToArray())
				{
					if (_loading) { if (!_pendingAwake.Contains(c)) { _pendingAwake.Add(c); } }
					else { AwakeAndEnable(c); }
				}
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var t in go.transform.SelfAndDescendants().ToList())
			{
				if (!t.gameObject.activeInHierarchy) { continue; }
				foreach (var c in t.gameObject._components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b != null && b._awoken && b._enabled) { Messages.Invoke(b, "OnDisable", null); }
					if (b != null) { Coroutines.StopAll(b); }
				}
			}
		}

		internal static void QueueDestroy(Object obj, float delay = 0)
		{
			if (!ReferenceEquals(obj, null)) { _destroyQueue.Add((obj, Time.time + delay)); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj._destroyed) { return; }
			var go = obj as GameObject;
			if (go == null)
			{
				var c = obj as Component;
				if (c == null) { obj._destroyed = true; return; }
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				var b = c as MonoBehaviour;
				if (b != null && b._awoken)
				{
					if (b._enabled && b.gameObject.activeInHierarchy) { Messages.Invoke(b, "OnDisable", null); }
					Messages.Invoke(b, "OnDestroy", null);
					Coroutines.StopAll(b);
				}
				c._destroyed = true;
				c.gameObject._components.Remove(c);
				Physics2DWorld.Remove(c);
				return;
			}
			if (go.activeInHierarchy) { Deactivate(go); }
			foreach (var t in go.transform.SelfAndDescendants().Reverse())
			{
				foreach (var c in t.gameObject._components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b != null && b._awoken) { Messages.Invoke(b, "OnDestroy", null); Coroutines.StopAll(b); }
					c._destroyed = true;
					Physics2DWorld.Remove(c);
				}
				t.gameObject._destroyed = true;
				_objects.Remove(t.gameObject);
			}
			if (go.transform._parent != null) { go.transform._parent._children.Remove(go.transform); }
		}

		/// <summary>Loads a scene now when no frame runs, else at the end of this frame (as Unity does).</summary>
		internal static void RequestScene(string name)
		{
			if (!_builders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered."); return; }
			if (_inFrame) { _pendingScene = name; } else { LoadSceneNow(name); }
		}

		static void LoadSceneNow(string name)
		{
			var old = SceneManager.GetActiveScene();
			foreach (var go in _objects.ToArray())
			{
				if (go.transform.parent == null && !go._destroyed && go._scene.handle != Scene.DontDestroyScene.handle) { DestroyNow(go); }
			}
			if (old.IsValid()) { SceneManager.RaiseUnloaded(old); }
			var scene = SceneManager.SetActive(name);
			_loading = true;
			try { _builders[name](); }
			finally { _loading = false; }
			var pending = _pendingAwake.ToArray();
			_pendingAwake.Clear();
			foreach (var c in pending) { AwakeAndEnable(c); }
			SceneManager.RaiseActiveChanged(old, scene);
			SceneManager.RaiseLoaded(scene, LoadSceneMode.Single);
		}

		static bool _inFrame;

		/// <summary>Runs one frame: Start, physics, Update, coroutines, LateUpdate, animation, destroys, scene load.</summary>
		public static void Frame()
		{
			_inFrame = true;
			try
			{
				Time.Advance();
				var behaviours = AllBehaviours();
				foreach (var b in behaviours)
				{
					if (!b._started && Alive(b)) { b._started = true; Messages.Invoke(b, "Start", null); }
				}
				// Physics steps once a frame by FrameTime and no FixedUpdate message is ever sent,
				// whereas Unity steps physics on its fixed timestep and calls FixedUpdate before
				// each step.
				Physics2DWorld.Step(FrameTime);
				var events = EventSystems.EventSystem.current;
				if (events != null) { events.Process(); }
				foreach (var b in behaviours) { if (b._started && Alive(b)) { Messages.Invoke(b, "Update", null); } }
				Coroutines.Step();
				foreach (var b in behaviours) { if (b._started && Alive(b)) { Messages.Invoke(b, "LateUpdate", null); } }
				UI.Layouts.Arrange();
				// Clips are sampled after LateUpdate here, while Unity updates animation before
				// LateUpdate, so a LateUpdate change to a localPosition that a clip curve drives
				// is overwritten in this stub but kept in Unity.
				AnimationClock.Step(FrameTime);
				if (AfterFrame != null) { AfterFrame(); }
				var due = _destroyQueue.Where(d => d.time <= Time.time + 1e-4f).ToList();
				foreach (var d in due) { _destroyQueue.Remove(d); DestroyNow(d.obj); }
			}
			finally { _inFrame = false; }
			if (_pendingScene != null)
			{
				var name = _pendingScene;
				_pendingScene = null;
				LoadSceneNow(name);
			}
		}

		static bool Alive(MonoBehaviour b) { return !b._destroyed && b._enabled && b._awoken && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> AllBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in _objects.ToArray())
			{
				if (!go.activeInHierarchy) { continue; }
				foreach (var c in go._components) { var b = c as MonoBehaviour; if (b != null) { list.Add(b); } }
			}
			return list;
		}

		/// <summary>Sends a message to every active MonoBehaviour (OnApplicationPause, OnApplicationQuit).</summary>
		public static void Broadcast(string message, object arg)
		{
			foreach (var b in AllBehaviours()) { if (Alive(b)) { Messages.Invoke(b, message, arg); } }
		}
	}
}
