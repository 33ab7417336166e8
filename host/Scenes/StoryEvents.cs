// Story events: the start message (base camp), the bridge (grassland, on the way east
// over the river), the monkey and the ivy (jungle), the spring and the waterfall cave entrance
// (waterfall), and the cave with the rock that blocks the way on through it. Each event is an
// event area with its handler and the objects, clips and movie the handler uses; its steps are
// the rows of its name in CSV/eventInfo.csv.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Host.Build;

namespace Host
{
	public static class StoryEvents
	{
		/// <summary>A scenery object with a placeholder sprite and, when given a size, a solid box.</summary>
		public static GameObject Thing(string name, float x, float y, int w, int h, bool solid, bool visible = true)
		{
			var go = Obj(name, null, x, y);
			var r = go.AddComponent<SpriteRenderer>();
			r.sprite = Sprite(name.ToLowerInvariant(), w, h);
			r.enabled = visible;
			if (solid) { Add<BoxCollider2D>(go, "size", new Vector2(w / 100f, h / 100f)); }
			return go;
		}

		[ScenePart("BaseCampScene")]
		static void StartMessage()
		{
			var canvas = SceneCanvas;
			var window = Window("TutorialWindow", canvas);
			var image = Image("TutorialImage", window.transform, 0, 60, 1200, 700);
			Places.CloseButton("TutorialCloseButton", window, 0, -400);
			// On the player's spot, so it is the area at the first arrival.
			var area = Places.AddEventArea("StartMessage", ConstData.EVENT_KIND.START_MESSAGE, 0, -2.5f);
			Add<StartMessageEventHandler>(area.gameObject, "_tutoWindow", window, "_tutoImage", image, "_tutoImageList",
				List(Sprite("tutorial_search"), Sprite("tutorial_hungry"), Sprite("tutorial_question"), Sprite("tutorial_sleep")));
		}

		[ScenePart("GrasslandScene")]
		static void Bridge()
		{
			// The river runs north-south at x 10; the broken bridge's gap is the only way east.
			Thing("RiverNorth", 10, 5.5f, 150, 900, true);
			Thing("RiverSouth", 10, -5.5f, 150, 900, true);
			var bridge = Thing("Bridge", 10, 0, 150, 200, true, false);
			var fade = Image("BridgeFadeImage", SceneCanvas, 0, 0, Screen.width, Screen.height, Sprite("fade"));
			fade.color = new Color(0, 0, 0, 0);
			fade.gameObject.SetActive(false);
			var area = Places.AddEventArea("BridgeRepair", ConstData.EVENT_KIND.QUESTION, 8.6f, 0);
			Add<BridgeRepairEventHandler>(area.gameObject, "_bridgeObject", bridge, "_maruta", Assets.Item(Assets.Log), "_fadeImage", fade);
		}

		[ScenePart("JungleScene")]
		static void Monkey()
		{
			var player = Get<GameObject>("Player");
			player.GetComponent<Animator>().clips.AddRange(new[] { Clip("PlayerCarryRock", 1, null, true), Clip("PlayerIvyClimb", 1, null, true) });
			// Takes every touch while an event moves the player.
			var guard = Window("EventGuard", SceneCanvas);
			Named["EventGuard"] = guard;

			// In the north-west corner: a rock with the monkey caught under it.
			var rockParent = Obj("MonkeyRockParent");
			var rock = Thing("MonkeyRock", -15.9f, 8.8f, 80, 60, false);
			rock.transform.SetParent(rockParent.transform);
			Add<BoxCollider2D>(Obj("OffLimit", rock.transform), "size", new Vector2(0.6f, 0.6f));
			var monkey = Thing("Monkey", -15.9f, 8.9f, 60, 60, false);
			Animator(monkey, "MonkeyCaught", Clip("MonkeyCaught", 1, null, true), Clip("MonkeyEscapeAnimation", 2, "endMonkeyAnimation"));

			var area = Places.AddEventArea("MonkeyRescue", ConstData.EVENT_KIND.QUESTION, -14.7f, 8.44f, 1.2f);
			var handler = Add<MonkeyRescueEventHandler>(area.gameObject, "_monkey", monkey, "_rock", rock, "_rockParent", rockParent, "_gurdArea", guard);
			Add<MonkeyAnimationHandler>(monkey, "_monkeyRescue", handler);
		}

		/// <summary>The ivy's area comes before the player, so on a pause its handler sets the climb's
		/// foot before the player's saves the position.</summary>
		[ScenePart("JungleScene", -60)]
		static void IvyArea() { Named["IvyClimb"] = Obj("IvyClimb", null, 8, 1); }

		[ScenePart("JungleScene", 1)]
		static void Ivy()
		{
			var player = Get<GameObject>("Player");
			// A tall tree at x 8: the ivy hangs from its top at y 6 to the foot at y 2.
			Thing("IvyTree", 9, 4, 200, 500, false);
			var ivyObj = Obj("Ivy", null, 8, 6);
			ivyObj.AddComponent<SpriteRenderer>();
			var ivy = Add<IvyExtendAnimation>(ivyObj, "_texture", new Texture2D(40, 400) { name = "ivy" });
			var roll = Thing("IvyRoll", 8, 6.2f, 60, 60, false);
			var rollAnimator = Animator(roll, "IvyRollIdle", Clip("IvyRollIdle", 1, null, true), Clip("IvyRollAnimation", 1, null, true));

			// The monkey comes with the ivy, drops it (fallIvy) and goes (endMonkeyAnime).
			var monkey = Thing("IvyMonkey", 8.5f, 6.5f, 60, 60, false);
			var come = Clip("MonkeyIvyComeAnimation", 2.5f, "endMonkeyAnime");
			come.events.Insert(0, new AnimationEvent { time = 1.2f, functionName = "fallIvy" });
			var monkeyAnimator = Animator(monkey, null, come);
			monkey.SetActive(false);

			var area = Places.AddEventArea("IvyClimb", ConstData.EVENT_KIND.QUESTION, 8, 1, 1.2f, true, Get<GameObject>("IvyClimb"));
			var handler = Add<IvyClimbEventHandler>(area.gameObject, "_ivyRollObject", rollAnimator, "_monkeyObject", monkeyAnimator,
				"_goal", new Vector3(8, 6.5f, 0), "_player", player, "_areaKeeper", Get<EventAreaKeeper>("EventAreaKeeper"),
				"_guard", Get<GameObject>("EventGuard"), "_playerTouch", player.GetComponent<PlayerTouch>(), "_ivyExtend", ivy,
				"_ivyFrontPos", new Vector3(8, 1.5f, 0), "_pCenterObj", player.transform.Find("PlayerCenter").gameObject);
			area.gameObject.AddComponent<ApplicationPauseHandler>();
			Add<IvyMonkeyAnimationHandler>(monkey, "_ivyClimb", handler);
		}

		[ScenePart("WaterfallScene")]
		static void Waterfall()
		{
			Thing("Spring", -6, -3.5f, 120, 80, false);
			var spring = Places.AddEventArea("SpringWater", ConstData.EVENT_KIND.QUESTION, -6, -2.5f);
			Add<SpringWaterEventHandler>(spring.gameObject, "_emptyBottle", Assets.Item(Assets.EmptyBottle), "_water", Assets.Item(Assets.Water));

			// The cave mouth behind the waterfall, at the top of the map.
			Thing("WaterfallCaveMouth", 0, 8.5f, 200, 150, false);
			var fader = Add<SceneFader>(Obj("CaveFader"), "_sceneName", "CaveScene", "_exitTime", 1f, "_enterTime", 1f);
			var cave = Places.AddEventArea("WaterfallCave", ConstData.EVENT_KIND.DOOR, 0, 7);
			Add<WaterfallCaveEventHandler>(cave.gameObject, "_fade", fader, "_fadePosition", new Vector3(0, -5.5f, 0));
		}

		[ScenePart("CaveScene")]
		static void Cave()
		{
			// The way out, back to the waterfall below the cave mouth.
			Walk.Exit("CaveExit", 0, -7.6f, "WaterfallScene", new Vector3(0, 5, 0), 4, 0.8f);

			// The way on through the cave is blocked by a rock between two walls.
			Thing("CaveWallWest", -8.25f, 4, 1350, 200, true);
			Thing("CaveWallEast", 8.25f, 4, 1350, 200, true);
			var rock = Thing("CaveRock", 0, 4, 300, 200, true);

			var movieObj = Obj("RockBreakMovie");
			movieObj.AddComponent<VideoPlayer>();
			var video = movieObj.AddComponent<CheckVideoPlaying>();
			var texture = Image("RockBreakMovieTexture", SceneCanvas, 0, 0, Screen.width, Screen.height, Sprite("movie_rock_break")).gameObject;
			texture.SetActive(false);
			var movie = Add<MovieHandler>(movieObj, "_videoPlaying", video, "_videoClip", new VideoClip("rock_break", 4),
				"_movieTexture", texture, "_audioSource", movieObj.AddComponent<AudioSource>(), "_movieTag", "RockBreak");

			var area = Places.AddEventArea("RockBreak", ConstData.EVENT_KIND.QUESTION, 0, 2);
			Add<RockBreakEventHandler>(area.gameObject, "_rockObject", rock, "_moveHandler", movie, "_kayaku", Assets.Item(Assets.Gunpowder));
		}
	}
}
