// The robot and the ending. The broken robot stands on the hill (its sky is where it flies
// off): the "RobotBack" event area in front of it opens the parts window (engine, tank, power);
// the engine comes out into the bag and goes back, the tank takes ten oil flowers, and with both
// the robot leaves in its movie and the fade leads to EndingScene. There the robot (or the boat)
// is shown, the ending's clip ends in the black view and starts the "Ending" event, which opens
// free mode, saves the ending, resets the survival data and goes back to the title.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Host.Build;

namespace Host
{
	public static class Robot
	{
		/// <summary>Where the robot stands on the hill; its event area is just below it.</summary>
		public static readonly Vector2 Spot = new Vector2(6, 3);

		[ScenePart("HillScene")]
		static void Hill()
		{
			var canvas = SceneCanvas;
			var robot = Obj("Robot", null, Spot.x, Spot.y);
			robot.AddComponent<SpriteRenderer>().sprite = Sprite("robot", 160, 200);
			Add<BoxCollider2D>(robot, "size", new Vector2(1.6f, 1.2f));

			var window = Window("RobotHandleWindow", canvas);
			Text("RobotHandleText", window.transform, 0, 300, "要查看哪个部位？", 600, 60);

			var movieObj = Obj("RobotMovie");
			movieObj.AddComponent<VideoPlayer>();
			var video = movieObj.AddComponent<CheckVideoPlaying>();
			var texture = Image("RobotMovieTexture", canvas, 0, 0, Screen.width, Screen.height, Sprite("movie_robot_back")).gameObject;
			texture.SetActive(false);
			// The last frame stays up while the scene fades to the ending.
			var movie = Add<MovieHandler>(movieObj, "_videoPlaying", video, "_videoClip", new VideoClip("robot_back", 6),
				"_movieTexture", texture, "_audioSource", movieObj.AddComponent<AudioSource>(), "_movieTag", "RobotBack", "_isDisableTexture", false);
			var fader = Add<SceneFader>(Obj("EndingFader"), "_sceneName", "EndingScene", "_exitTime", 1f, "_enterTime", 1f);

			var area = Places.AddEventArea("RobotBack", ConstData.EVENT_KIND.QUESTION, Spot.x, Spot.y - 1.5f);
			area.gameObject.AddComponent<PauseTimer>();
			var handler = Add<RobotBackEventHandler>(area.gameObject, "_engineItem", Assets.Item(Assets.Engine), "_oilFlower", Assets.Item(Assets.OilFlower),
				"_robotHandleWindow", window, "_movieHandler", movie, "_sceneFader", fader, "_frontEvent", robot);
			string[] parts = { "Engine", "Tank", "Power" };
			for (int i = 0; i < parts.Length; i++)
			{
				var button = Button(parts[i] + "Button", window.transform, -400 + i * 400, 0, handler, "selectParts", parts[i], 300, 200);
				button.onClick.AddPersistentListener(window, "SetActive", false);
			}
			Places.CloseButton("RobotHandleCloseButton", window);
		}

		[ScenePart("EndingScene")]
		static void Ending()
		{
			var camera = Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			var canvas = SceneCanvas;

			// The ending's show: the one who left flies over the sea, then the view goes black.
			var show = Image("EndingShow", canvas, 0, 0, Screen.width, Screen.height, Sprite("ending_sky")).gameObject;
			var robot = Image("EndingRobot", show.transform, 0, 100, 300, 360, Sprite("ending_robot")).gameObject;
			robot.SetActive(false);
			var boat = Image("EndingBoat", show.transform, 0, -100, 400, 200, Sprite("ending_boat")).gameObject;
			boat.SetActive(false);
			Add<EndingObjectHandler>(show, "_robot", robot, "_boat", boat);
			Text("EndingText", show.transform, 0, -400, "离开了这座岛……", 800, 60);
			var black = Image("EndingBlack", canvas, 0, 0, Screen.width, Screen.height, Sprite("ending_black")).gameObject;
			black.SetActive(false);

			Places.MakeEventMachinery(canvas);
			var area = Places.AddEventArea("Ending", ConstData.EVENT_KIND.QUESTION, 0, 0);
			var initData = Add<InitData>(Obj("EndingInitData"), "_galleryImageList", Assets.Gallery, "_init", false);
			var fader = Add<SceneFader>(Obj("TitleFader"), "_sceneName", "TitleScene", "_exitTime", 2f, "_enterTime", 1f);
			Add<EndingEventHandler>(area.gameObject, "_sceneFader", fader, "_initData", initData);
			Add<EndingEventAreaUpdator>(area.gameObject, "_areaKeeper", Get<EventAreaKeeper>("EventAreaKeeper"), "_area", area);

			Animator(show, "EndingAnimation", Clip("EndingAnimation", 6, "endEndingAnimation"));
			var visible = Add<VisibleObject>(Obj("EndingView"), "_visibleList", List(black), "_invisibleList", List(show));
			Add<EndingAnimationHandler>(show, "_visible", visible, "_playerButton", Get<EventPlayerButton>("EventPlayerButton"));
		}
	}
}
