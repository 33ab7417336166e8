// Warp gates: a gate in every place (the "Warp" event area with its WarpEventHandler, the ivy
// that covers a closed gate, the gate and base animations of an open one), the ad window that
// offers a rewarded ad to open a closed gate, and the warp window with a button per place (the
// PlaceText on its label; the button saves the arrival beside that place's gate and fades there,
// as DebugSceneMover does) and a close button. WarpPlaceKeyChanger sits on the shared root.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Warp
	{
		/// <summary>Each place's gate: its place key, scene and position on the map, clear of the
		/// place's other content; the save-key name is the place key's.</summary>
		public static readonly (StaticTextKey.PLACE_KEY key, string scene, Vector2 at)[] Gates =
		{
			(StaticTextKey.PLACE_KEY.GRASSLAND, "GrasslandScene", new Vector2(-9, -5)),
			(StaticTextKey.PLACE_KEY.GROVE, "GroveScene", new Vector2(-9, -5)),
			(StaticTextKey.PLACE_KEY.JUNGEL, "JungleScene", new Vector2(5, -6)),
			(StaticTextKey.PLACE_KEY.FOREST, "ForestScene", new Vector2(-9, -5)),
			(StaticTextKey.PLACE_KEY.SEA, "SeaScene", new Vector2(-10, 0)),
			(StaticTextKey.PLACE_KEY.HILL, "HillScene", new Vector2(7, -4)),
			(StaticTextKey.PLACE_KEY.WATERFALL, "WaterfallScene", new Vector2(8, -6)),
		};

		/// <summary>Where a warp puts the player: just below the gate, inside its event area.</summary>
		public static Vector3 Arrival(Vector2 gate) { return new Vector3(gate.x, gate.y - 0.8f, 0); }

		[ScenePart("TitleScene", -90)]
		static void KeyChanger()
		{
			var list = new System.Collections.Generic.List<WarpPlaceKeyChanger.StructPlaceName>();
			foreach (var g in Gates)
			{
				list.Add(Struct<WarpPlaceKeyChanger.StructPlaceName>("_placeKey", g.key, "_placeName", g.key.ToString()));
			}
			Add<WarpPlaceKeyChanger>(Obj("WarpPlaceKeyChanger", Get<Transform>("Shared")), "_placeList", list);
		}

		[ScenePart("GrasslandScene"), ScenePart("GroveScene"), ScenePart("JungleScene"), ScenePart("ForestScene"),
			ScenePart("SeaScene"), ScenePart("HillScene"), ScenePart("WaterfallScene")]
		static void Gate()
		{
			var scene = SceneManager.GetActiveScene().name;
			var here = System.Array.Find(Gates, g => g.scene == scene);
			var canvas = SceneCanvas;
			var pause = Get<EventPlayerButton>("EventPlayerButton").GetComponent<PauseTimer>();

			var gate = Obj("WarpGate", null, here.at.x, here.at.y);
			gate.AddComponent<SpriteRenderer>().sprite = Sprite("warp_gate", 160, 200);
			var ivy = Obj("WarpGateIvy", gate.transform);
			ivy.AddComponent<SpriteRenderer>().sprite = Sprite("warp_gate_ivy", 160, 200);
			var anime = Obj("WarpAnimation", gate.transform);
			anime.AddComponent<SpriteRenderer>().sprite = Sprite("warp_light", 120, 160);
			var warpAnime = Animator(anime, null, Clip("WarpAnimation", 2f, null, true));
			anime.SetActive(false);
			var baseObj = Obj("WarpBaseAnimation", gate.transform, 0, -0.8f);
			baseObj.AddComponent<SpriteRenderer>().sprite = Sprite("warp_base", 200, 60);
			var baseAnime = Animator(baseObj, "WarpBaseAnimation", Clip("WarpBaseAnimation", 2f, null, true));
			baseObj.SetActive(false);

			// The ad window: watching the ad goes on to the ad (clickMovieAdButton), closing it ends the event.
			var ad = Window("MovieAdWindow", canvas);
			Text("MovieAdText", ad.transform, 0, 100, "看一段广告就能开启传送门。", 800, 120);
			Add<EventWindowTimeStopper>(ad, "_timer", pause);
			var adButton = Button("MovieAdButton", ad.transform, -150, -200);
			Places.CloseButton("MovieAdCloseButton", ad, 150, -200);

			// The warp window: a button per place, shown only for the other open gates.
			var window = Window("WarpWindow", canvas);
			var title = Text("WarpSelectText", window.transform, 0, 400);
			Add<StaticText>(title.gameObject, "_key", StaticTextKey.TEXTKEY.PLEASE_SELECT_WARP, "_text", title);
			Add<EventWindowTimeStopper>(window, "_timer", pause);
			var closeButton = Places.CloseButton("WarpCloseButton", window, 0, -400);

			var area = Places.AddEventArea("Warp", ConstData.EVENT_KIND.QUESTION, here.at.x, here.at.y - 0.5f, 1.2f);
			var handler = Add<WarpEventHandler>(area.gameObject, "_gateIvy", ivy, "_placeKey", here.key, "_warpAnime", warpAnime,
				"_warpBaseAnime", baseAnime, "_warpWindow", window, "_movieAdWindow", ad);
			adButton.onClick.AddPersistentListener(handler, "clickMovieAdButton");
			adButton.onClick.AddPersistentListener(ad, "SetActive", false);
			closeButton.onClick.AddPersistentListener(handler, "clickCloseButton");

			var places = new System.Collections.Generic.List<PlaceText>();
			for (int i = 0; i < Gates.Length; i++)
			{
				var g = Gates[i];
				var name = char.ToUpper(g.scene[0]) + g.scene.Substring(1).Replace("Scene", "");
				var button = Button("Warp" + name + "Button", window.transform, (i % 4 - 1.5f) * 400, 150 - (i / 4) * 250, null, null, null, 300, 120);
				var label = Text("PlaceText", button.transform, 0, 0, "", 300, 60);
				places.Add(Add<PlaceText>(label.gameObject, "_key", g.key, "_text", label));
				var fader = Add<SceneFader>(button.gameObject, "_sceneName", g.scene, "_exitTime", 1f, "_enterTime", 1f);
				var mover = Add<DebugSceneMover>(button.gameObject, "_fader", fader, "_pos", Arrival(g.at));
				button.onClick.AddPersistentListener(mover, "changeScene");
				button.onClick.AddPersistentListener(handler, "clickCloseButton");
				button.onClick.AddPersistentListener(window, "SetActive", false);
			}
			Add<WarpButtonEnableDetector>(window, "_placeList", places, "_warpEvent", handler);
		}
	}
}
