// Stand-in for the Unity engine (not Unity's code): time, log, application, screen, saved
// preferences, resources and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return EngineHost.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Time.time grows by the unscaled frame time here, while Unity's time follows timeScale.
		/// </summary>
		internal static void Advance() { time += EngineHost.FrameTime; frameCount++; }
		internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Write(Convert.ToString(message), false); }
		public static void LogWarning(object message) { EngineHost.Write("Warning: " + message, false); }
		public static void LogError(object message) { EngineHost.Write("Error: " + message, true); }
		public static void LogException(Exception e) { EngineHost.Write("Exception: " + e, true); }
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, Android, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		static string _path;
		/// <summary>The save folder: UNITY_SAVE_DIR when set, else "save" beside the working folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (_path == null) { _path = Environment.GetEnvironmentVariable("UNITY_SAVE_DIR") ?? Path.GetFullPath("save"); }
				Directory.CreateDirectory(_path);
				return _path;
			}
			set { _path = value; }
		}
		public static int targetFrameRate = -1;
		/// <summary>
		/// The platform is always LinuxPlayer in this stub, whatever the machine.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static event Action quitting;
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.Broadcast("OnApplicationQuit", null);
			if (quitting != null) { quitting(); }
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	/// <summary>Preferences kept in a file in the save folder.</summary>
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, string> Read()
		{
			var d = new Dictionary<string, string>();
			if (File.Exists(FilePath))
			{
				foreach (var line in File.ReadAllLines(FilePath))
				{
					var i = line.IndexOf('=');
					if (i > 0) { d[line.Substring(0, i)] = line.Substring(i + 1); }
				}
			}
			return d;
		}
		static void Write(Dictionary<string, string> d) { File.WriteAllLines(FilePath, d.Select(p => p.Key + "=" + p.Value)); }
		/// <summary>
		/// Every call rereads and rewrites the file at once, so Save does nothing; Unity keeps
		/// changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { var d = Read(); d[key] = value.ToString(); Write(d); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return Read().TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static void DeleteAll() { if (File.Exists(FilePath)) { File.Delete(FilePath); } }
		public static void Save() { }
	}

	/// <summary>Reads Resources/&lt;path&gt;.csv or .txt beside the program as a TextAsset.</summary>
	public static class Resources
	{
		/// <summary>
		/// Only text files load, as TextAssets, in this stub; Unity's Resources.Load loads any
		/// asset type.
		/// </summary>
		public static Object Load(string path)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (var ext in new[] { ".csv", ".txt", "" })
			{
				var f = Path.Combine(dir, path + ext);
				if (File.Exists(f)) { return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) }; }
			}
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Touches and mouse state, set by the host each frame.</summary>
	public static class Input
	{
		static readonly List<Touch> _touches = new List<Touch>();
		static bool _mouse, _mouseDown, _mouseUp;
		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition;
		public static int touchCount { get { return _touches.Count; } }
		public static Touch GetTouch(int i) { return _touches[i]; }
		public static Touch[] touches { get { return _touches.ToArray(); } }
		/// <summary>
		/// Only button 0, mirroring the single touch, is tracked; any other button gives false.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && _mouse; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && _mouseDown; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && _mouseUp; }

		/// <summary>Host: the touch for the next frame (and the left mouse button that mirrors it).</summary>
		public static void SetTouch(Vector2 pos, TouchPhase phase)
		{
			_touches.Clear();
			_touches.Add(new Touch { fingerId = 0, position = pos, phase = phase });
			mousePosition = pos;
			_mouseDown = phase == TouchPhase.Began;
			_mouseUp = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
			_mouse = !_mouseUp;
		}
		public static void Clear() { _touches.Clear(); _mouse = _mouseDown = _mouseUp = false; }
	}
}
