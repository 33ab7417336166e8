// The host's frame loop and typed input: tap, hold, click, wait, screen, pause, resume, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public static class Game
	{
		/// <summary>Starts the game at the title: a fresh engine, the scenes registered, the save
		/// folder set (null keeps UNITY_SAVE_DIR or ./save).</summary>
		public static void Boot(string saveDir = null)
		{
			EngineHost.Reset();
			if (saveDir != null) { Application.persistentDataPath = System.IO.Path.GetFullPath(saveDir); }
			Scenes.RegisterAll();
			SceneManager.LoadScene("TitleScene");
			Frames(1);
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) { EngineHost.Frame(); } }

		public static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameTime))); }

		/// <summary>A touch that begins this frame and ends the next.</summary>
		public static void Tap(float x, float y) { Hold(x, y, 0); }

		public static void Hold(float x, float y, float seconds)
		{
			var p = new Vector2(x, y);
			Input.SetTouch(p, TouchPhase.Began);
			EngineHost.Frame();
			int frames = (int)Math.Round(seconds / EngineHost.FrameTime);
			for (int i = 0; i < frames; i++) { Input.SetTouch(p, TouchPhase.Stationary); EngineHost.Frame(); }
			Input.SetTouch(p, TouchPhase.Ended);
			EngineHost.Frame();
			Input.Clear();
		}

		/// <summary>Presses the active UI control of that name if it is interactable, then runs a frame.
		/// "NAME#N" picks the N-th (from 0) of several controls of that name, such as item slots.</summary>
		public static bool Click(string name)
		{
			int nth = 0, hash = name.LastIndexOf('#');
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) { name = name.Substring(0, hash); }
			var control = Active().Where(o => o.name == name)
				.Select(o => (Selectable)o.GetComponent<Button>() ?? o.GetComponent<Toggle>()).Where(s => s != null && s.isActiveAndEnabled).Skip(nth).FirstOrDefault();
			if (control == null) { Console.WriteLine("host: no active control named " + name); return false; }
			if (!control.IsInteractable()) { Console.WriteLine("host: " + name + " is not interactable"); return false; }
			if (control is Button) { ((Button)control).Press(); } else { ((Toggle)control).Press(); }
			EngineHost.Frame();
			return true;
		}

		public static void Pause() { EngineHost.Broadcast("OnApplicationPause", true); }
		public static void Resume() { EngineHost.Broadcast("OnApplicationPause", false); }
		public static void Quit() { Application.Quit(); }

		/// <summary>Every active object of the loaded scenes, children included.</summary>
		public static IEnumerable<GameObject> Active()
		{
			return EngineHost.SceneObjects().Where(o => o.activeInHierarchy);
		}

		/// <summary>The first active object of that name, at any depth.</summary>
		public static GameObject Find(string name) { return Active().FirstOrDefault(o => o.name == name); }

		public static string SceneName { get { return SceneManager.GetActiveScene().name; } }

		/// <summary>What the screen would show: the scene, texts, controls and visible sprites.</summary>
		public static string Screen()
		{
			var sb = new StringBuilder();
			sb.AppendLine("scene " + SceneName);
			foreach (var o in Active())
			{
				var t = o.GetComponent<Text>();
				if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) { sb.AppendLine("text " + o.name + ": " + t.text.Replace("\n", "\\n")); }
				var b = o.GetComponent<Button>();
				if (b != null && b.enabled) { sb.AppendLine("button " + o.name + (b.IsInteractable() ? "" : " (disabled)")); }
				var g = o.GetComponent<Toggle>();
				if (g != null && g.enabled) { sb.AppendLine("toggle " + o.name + (g.isOn ? " on" : " off") + (g.IsInteractable() ? "" : " (disabled)")); }
				var i = o.GetComponent<Image>();
				if (i != null && i.enabled && i.sprite != null && i.color.a > 0)
				{
					var p = o.transform.position;
					sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "image {0}: {1} at {2:F0},{3:F0}", o.name, i.sprite.name, p.x, p.y));
				}
				var r = o.GetComponent<SpriteRenderer>();
				if (r != null && r.enabled && r.sprite != null && r.color.a > 0 && Camera.main != null)
				{
					var p = Camera.main.WorldToScreenPoint(o.transform.position);
					sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "sprite {0}: {1} at {2:F0},{3:F0}", o.name, r.sprite.name, p.x, p.y));
				}
			}
			return sb.ToString();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>Runs one typed command; false when the program should end.</summary>
		public static bool Command(string line)
		{
			var a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) { return true; }
			switch (a[0])
			{
				case "tap": Tap(F(a[1]), F(a[2])); break;
				case "hold": Hold(F(a[1]), F(a[2]), F(a[3])); break;
				case "click": Click(string.Join(" ", a.Skip(1))); break;
				case "wait": Wait(F(a[1])); break;
				case "screen": Console.Write(Screen()); break;
				case "pause": Pause(); break;
				case "resume": Resume(); break;
				case "quit": Quit(); return false;
				default: Console.WriteLine("host: unknown command " + a[0]); break;
			}
			return true;
		}
	}
}
