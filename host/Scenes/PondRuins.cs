// Story events: the pond in the cave behind the waterfall (PondScene, past the rock
// of CaveScene) where a thrown light disk brings two disks out and then a thrown bamboo rod the
// legendary rod, and the two ruins: the east ruin (Ruin1Scene, entered from the grassland's
// north-east past the river) whose door the ruin disk opens, and the north ruin behind it
// (Ruin2Scene) whose door opens when the 4x4 puzzle is all green. Their steps are the rows of
// IntoPondDisk, IntoPondRod, Ruin1Door and Ruin2Door in CSV/eventInfo.csv.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Host.Build;

namespace Host
{
	public static class PondRuins
	{
		/// <summary>Where the disks and the rod rest once flown out, from the pond's centre (0, 2).</summary>
		public static readonly Vector3 RightDisk = new Vector3(4.5f, -2, 0), LeftDisk = new Vector3(-4.5f, -2, 0), Rod = new Vector3(2.5f, -3.5f, 0);

		[ScenePart("CaveScene", 1)]
		static void CaveWayOn() { Exit("ToPond", 0, 7.6f, "PondScene", new Vector3(0, -5.5f, 0)); }

		[ScenePart("GrasslandScene", 1)]
		static void GrasslandRuin() { Walk.Exit("ToRuin1", 14.5f, 7, "Ruin1Scene", new Vector3(0, -5.5f, 0)); }

		[ScenePart("PondScene", 1)]
		static void Pond()
		{
			var player = Get<GameObject>("Player");
			Exit("PondExit", 0, -7.6f, "CaveScene", new Vector3(0, 6.2f, 0));
			// The handlers walk the player to (0, -0.73) and turn it up to throw: the pond lies just above.
			StoryEvents.Thing("Pond", 0, 2, 600, 350, true);
			var guard = Window("EventGuard", SceneCanvas);
			var throughParent = Obj("ThroughItems");
			var through = Prefab("ThroughItem", go =>
			{
				go.AddComponent<SpriteRenderer>();
				var clip = Clip("LakeThroughItemAnimation", 1, "endthroughAnime");
				clip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, -0.73f, 1, 2));
				Animator(go, null, clip);
				go.AddComponent<WaterfallCaveAnimationHandler>();
			});
			var diskParent = Obj("Disks", null, 0, 2);
			var disk = MapItems.ItemPrefab<OnMapDiskObject>("LakeDisk");
			Animator(disk, null, FlyOut("LakeFlyOutRightItemAnimation", RightDisk), FlyOut("LakeFlyOutLeftItemAnimation", LeftDisk));
			var rodParent = Obj("Rods", null, 0, 2);
			var rod = MapItems.ItemPrefab<OnMapRodObject>("LakeRod");
			Animator(rod, null, FlyOut("LakeFlyOutRodItemAnimation", Rod));

			var rodSplash = Splash("RodLakeSplash");
			var diskSplash = Splash("LakeSplash");

			// The rod event comes after the disk event, at the same spot.
			var rodArea = Places.AddEventArea("IntoPondRod", ConstData.EVENT_KIND.QUESTION, 0, -0.5f);
			rodArea.gameObject.SetActive(false);
			var rodHandler = Add<IntoPondRodEventHandler>(rodArea.gameObject, "_pondKind", IntoPondBaseEventHandler.POND_KIND.ROD,
				"_rodData", Struct<IntoPondRodEventHandler.StructRodData>("_rod", Assets.Item(Assets.LegendRod), "_pos", Rod),
				"_rodPrefab", rod, "_rodParent", rodParent, "_gurdWindow", guard,
				"_player", player, "_throughPrefab", through, "_throughParent", throughParent, "_splashAnimator", rodSplash);
			Set(rodHandler, "_selectWindow", ThrowWindow("RodThrowWindow", rodHandler));
			Set(rodSplash.GetComponent<WaterfallCaveAnimationHandler>(), "_pondEvnet", rodHandler);

			var diskArea = Places.AddEventArea("IntoPondDisk", ConstData.EVENT_KIND.QUESTION, 0, -0.5f);
			var arrive = Obj("RodArrive").AddComponent<IntoPondRodArriveHandler>();
			var diskHandler = Add<IntoPondDiskEventHandler>(diskArea.gameObject, "_pondKind", IntoPondBaseEventHandler.POND_KIND.DISK,
				"_diskList", List(Struct<IntoPondDiskEventHandler.StructDiskData>("_disk", Assets.Item(Assets.RuinDisk), "_pos", RightDisk),
					Struct<IntoPondDiskEventHandler.StructDiskData>("_disk", Assets.Item(Assets.OldDisk), "_pos", LeftDisk)),
				"_diskPrefab", disk, "_diskParent", diskParent, "_gurdWindow", guard,
				"_player", player, "_throughPrefab", through, "_throughParent", throughParent, "_splashAnimator", diskSplash,
				"_rodEvent", rodHandler, "_rodArrive", arrive);
			Set(diskHandler, "_selectWindow", ThrowWindow("DiskThrowWindow", diskHandler));
			Set(diskSplash.GetComponent<WaterfallCaveAnimationHandler>(), "_pondEvnet", diskHandler);
		}

		/// <summary>A fly-out clip: from the pond's centre to where the item rests.</summary>
		static AnimationClip FlyOut(string name, Vector3 to)
		{
			var clip = Clip(name, 1);
			clip.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, 0, 1, to.x));
			clip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, 0, 1, to.y));
			return clip;
		}

		/// <summary>The splash on the pond; its clip's end reaches its event through WaterfallCaveAnimationHandler.</summary>
		static Animator Splash(string name)
		{
			var splash = StoryEvents.Thing(name, 0, 2, 200, 100, false);
			var animator = Animator(splash, null, Clip("LakeSplashAnimation", 1, "endLakeSplashAnime"));
			splash.AddComponent<WaterfallCaveAnimationHandler>();
			splash.SetActive(false);
			return animator;
		}

		/// <summary>The window choosing what to throw: the bag's items (IntoPondButtonDataSetter says which
		/// can go), a chosen item's view with the OK button of the pond's kind, and the close button.</summary>
		static GameObject ThrowWindow(string name, IntoPondBaseEventHandler handler)
		{
			var throwing = Fishing.SelectWindow(name, "Throw", StaticTextKey.TEXTKEY.PLEASE_SELECT_THROUGH, null, handler, "cancelSelect", "DiskOKButton", "RodOKButton");
			var setter = Add<IntoPondButtonDataSetter>(throwing.window, "_intoPondEvent", handler, "_infoKeeper", throwing.keeper, "_itemViewWindow", throwing.view, "_okButtons", throwing.uses);
			Add<ItemPrefabCreator>(throwing.window, "_content", throwing.list, "_prefab", Fishing.ItemButton("ThrowButton", typeof(IntoPondInfoViewButton), "touchIntoPondItemButton"), "_dataSetter", setter);
			return throwing.window;
		}

		[ScenePart("Ruin1Scene", 1)]
		static void Ruin1()
		{
			Exit("Ruin1Exit", 0, -7.6f, "GrasslandScene", new Vector3(13, 7, 0));
			var gate = Gate("Ruin1");
			var toRuin2 = Exit("ToRuin2", 0, 7.4f, "Ruin2Scene", new Vector3(0, -5.5f, 0)).gameObject;
			toRuin2.AddComponent<SpriteRenderer>().sprite = Sprite("ruin_stairs", 300, 80);
			toRuin2.SetActive(false);

			var movieObj = Obj("Ruin1DoorMovie");
			movieObj.AddComponent<VideoPlayer>();
			var video = movieObj.AddComponent<CheckVideoPlaying>();
			var texture = Image("Ruin1DoorMovieTexture", SceneCanvas, 0, 0, Screen.width, Screen.height, Sprite("movie_ruin1_door")).gameObject;
			texture.SetActive(false);
			var movie = Add<MovieHandler>(movieObj, "_videoPlaying", video, "_videoClip", new VideoClip("ruin1_door", 4),
				"_movieTexture", texture, "_audioSource", movieObj.AddComponent<AudioSource>(), "_movieTag", "Ruin1Door");

			var area = Places.AddEventArea("Ruin1Door", ConstData.EVENT_KIND.QUESTION, 0, 3.4f);
			Add<Ruin1DoorEventHandler>(area.gameObject, "_moveHandler", movie, "_RuinDisk", Assets.Item(Assets.RuinDisk),
				"_toRuin2", toRuin2, "_door", gate.GetComponent<SpriteRenderer>(), "_doorOpen", Sprite("ruin1_gate_open", 300, 150));
		}

		[ScenePart("Ruin2Scene", 1)]
		static void Ruin2()
		{
			var canvas = SceneCanvas;
			Exit("Ruin2Exit", 0, -7.6f, "Ruin1Scene", new Vector3(0, 6.5f, 0));
			var gate = Gate("Ruin2");
			var doorAnimator = Animator(gate, null, Clip("Ruin2DoorAnimation", 2, "endAnimation"));
			// The way on behind the door.
			var toRuin3 = StoryEvents.Thing("ToRuin3", 0, 7.4f, 300, 80, false);
			toRuin3.SetActive(false);
			var guard = Window("EventGuard", canvas);

			var puzzle = Window("Ruin2PuzzleWindow", canvas);
			var board = UI("Ruin2PuzzleBoard", puzzle.transform, 0, 40, 640, 640);
			var buttons = new List<Ruin2DoorButton>();
			for (int i = 0; i < 16; i++)
			{
				var b = Button("Ruin2DoorButton" + i, board.transform, -240 + (i % 4) * 160, 240 - (i / 4) * 160, null, null, null, 140, 140);
				// The tile's light, green (ok) or dark (ng).
				var image = Image("Ruin2DoorLight" + i, b.transform, 0, 0, 120, 120, Sprite("ruin2_button_ng"));
				image.raycastTarget = false;
				var door = Add<Ruin2DoorButton>(b.gameObject, "_image", image, "_okImage", Sprite("ruin2_button_ok"), "_ngImage", Sprite("ruin2_button_ng"));
				b.onClick.AddPersistentListener(door, "clickDoorButton");
				buttons.Add(door);
			}
			Places.CloseButton("Ruin2PuzzleCloseButton", puzzle, 0, -400);

			var area = Places.AddEventArea("Ruin2Door", ConstData.EVENT_KIND.QUESTION, 0, 3.4f);
			var handler = Add<Ruin2DoorEventHandler>(area.gameObject, "_toRuin3", toRuin3, "_puzzleWindow", puzzle, "_doorAnimation", doorAnimator,
				"_doorImage", gate.GetComponent<SpriteRenderer>(), "_doorClearImage", Sprite("ruin2_gate_clear", 300, 150), "_gurd", guard);
			Add<Ruin2DoorClearDetector>(board, "_buttonList", buttons, "_door2Event", handler, "_puzzleWindow", puzzle);
			Add<Ruin2DoorAnimationHandler>(gate, "_door2Event", handler);
		}

		/// <summary>A ruin's closed door at the top, between two walls.</summary>
		static GameObject Gate(string ruin)
		{
			StoryEvents.Thing(ruin + "WallWest", -8.25f, 5, 1350, 150, true);
			StoryEvents.Thing(ruin + "WallEast", 8.25f, 5, 1350, 150, true);
			return StoryEvents.Thing(ruin + "Gate", 0, 5, 300, 150, true);
		}

		/// <summary>A way out across the map (4 by 0.8 units) to the scene, where the player stands at arrive.</summary>
		static FadeSceneArea Exit(string name, float x, float y, string scene, Vector3 arrive) { return Walk.Exit(name, x, y, scene, arrive, 4, 0.8f); }
	}
}
