// Stand-in for the Unity engine (not Unity's code): scenes. Scenes are built by the host's
// registered builders (EngineHost.RegisterScene) instead of scene files.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		string _name;
		internal Scene(int handle, string name) { this.handle = handle; _name = name; }
		public string name { get { return _name; } }
		public bool isLoaded { get { return handle != 0; } }
		public bool IsValid() { return handle != 0; }
		internal static readonly Scene DontDestroyScene = new Scene(-1, "DontDestroyOnLoad");
		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).handle == handle; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		static Scene _active;
		static int _handles;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		public static Scene GetActiveScene() { return _active; }
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
		/// <summary>
		/// The mode argument is ignored in this stub, so Additive is handled the same as Single,
		/// unlike Unity, where Additive keeps the scenes already loaded.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.RequestScene(sceneName); }

		internal static Scene SetActive(string name) { _active = new Scene(++_handles, name); return _active; }
		internal static void RaiseLoaded(Scene s, LoadSceneMode m) { Raise(() => { if (sceneLoaded != null) { sceneLoaded(s, m); } }); }
		internal static void RaiseUnloaded(Scene s) { Raise(() => { if (sceneUnloaded != null) { sceneUnloaded(s); } }); }
		internal static void RaiseActiveChanged(Scene a, Scene b) { Raise(() => { if (activeSceneChanged != null) { activeSceneChanged(a, b); } }); }
		/// <summary>An exception in a handler is logged and ends that event's call, as in Unity.</summary>
		static void Raise(Action raise) { try { raise(); } catch (Exception e) { Debug.LogException(e); } }
		internal static void ClearEvents() { sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; _active = new Scene(); }
	}
}
