// The places (base camp and the field scenes) and what every place has: the map, the player, the
// camera, the place canvas with the event button and the event windows, and the EventManager.
// Parts that add to a place find these in Build.Named ("Player", "MapImage", "EventButton",
// "EventAreas", "Canvas", ...) and register their event areas with AddEventArea.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Places
	{
		/// <summary>Each place's map size in world units (100 pixels a unit).</summary>
		public static readonly Dictionary<string, Vector2> Maps = new Dictionary<string, Vector2>
		{
			{ "BaseCampScene", new Vector2(32, 18) }, { "GrasslandScene", new Vector2(30, 20) },
			{ "GroveScene", new Vector2(30, 20) }, { "JungleScene", new Vector2(32, 20) },
			{ "ForestScene", new Vector2(30, 20) }, { "SeaScene", new Vector2(30, 20) },
			{ "HillScene", new Vector2(30, 20) }, { "WaterfallScene", new Vector2(30, 32) },
			{ "CaveScene", new Vector2(30, 16) }, { "PondScene", new Vector2(30, 16) },
			{ "Ruin1Scene", new Vector2(30, 16) }, { "Ruin2Scene", new Vector2(30, 16) },
		};

		/// <summary>
		/// Each of the twelve places listed in Maps gets the same Make, and each passes its own
		/// scene name, which must match a key in Maps because Make looks it up there.
		/// </summary>
		[ScenePart("BaseCampScene", -50)] static void BaseCamp() { Make("BaseCampScene"); }
		[ScenePart("GrasslandScene", -50)] static void Grassland() { Make("GrasslandScene"); }
		[ScenePart("GroveScene", -50)] static void Grove() { Make("GroveScene"); }
		[ScenePart("JungleScene", -50)] static void Jungle() { Make("JungleScene"); }
		[ScenePart("ForestScene", -50)] static void Forest() { Make("ForestScene"); }
		[ScenePart("SeaScene", -50)] static void Sea() { Make("SeaScene"); }
		[ScenePart("HillScene", -50)] static void Hill() { Make("HillScene"); }
		[ScenePart("WaterfallScene", -50)] static void Waterfall() { Make("WaterfallScene"); }
		[ScenePart("CaveScene", -50)] static void Cave() { Make("CaveScene"); }
		[ScenePart("PondScene", -50)] static void Pond() { Make("PondScene"); }
		[ScenePart("Ruin1Scene", -50)] static void Ruin1() { Make("Ruin1Scene"); }
		[ScenePart("Ruin2Scene", -50)] static void Ruin2() { Make("Ruin2Scene"); }

		/// <summary>Adds an event area of the place: a trigger tagged EventArea at x, y (on go when
		/// made earlier) that the EventManager fills with the script rows of its name.</summary>
		public static EventArea AddEventArea(string eventName, ConstData.EVENT_KIND kind, float x, float y, float radius = 1f, bool viewButton = true, GameObject go = null)
		{
			// When go is given, x and y are ignored and the area stays wherever go already is;
			// otherwise a new object is made at x, y.
			go = go ?? Obj(eventName, null, x, y);
			go.tag = "EventArea";
			// A trigger collider, so the player passes through it; the default radius is one world
			// unit.
			Add<CircleCollider2D>(go, "isTrigger", true, "radius", radius);
			var area = Add<EventArea>(go, "_eventName", eventName, "_eventKind", kind, "_viewButton", viewButton);
			// Appends to the list that MakeEventMachinery created under "EventAreas" and handed to
			// the EventManager, so MakeEventMachinery must already have run in this scene before
			// any area is added.
			Get<List<EventArea>>("EventAreas").Add(area);
			return area;
		}

		/// <summary>A window's close button: it hides the window.</summary>
		public static Button CloseButton(string name, GameObject window, float x = 0, float y = -300)
		{
			// The click calls the window's own SetActive with false and does nothing else; by
			// default the button sits 300 canvas units below the window's centre.
			return Button(name, window.transform, x, y, window, "SetActive", false);
		}

		static void Make(string scene)
		{
			// Make runs only for scenes with an entry in Maps; an unknown name fails here before
			// anything is built.
			var size = Maps[scene];
			var map = Obj("MapImage");
			// The sprite's pixel size is the world size times 100. For example, BaseCampScene at
			// 32 by 18 units gives a 3200 by 1800 sprite.
			map.AddComponent<SpriteRenderer>().sprite = Sprite(scene + "_map", (int)(size.x * 100), (int)(size.y * 100));
			Named["MapImage"] = map;
			// The player comes before the canvas, so its touch sees a message window before a tap closes it.
			MakePlayer(scene);

			var camera = Obj("Main Camera");
			camera.tag = "MainCamera";
			// Placed at z -10 so the camera sits in front of the sprites at z 0; CameraLimit is
			// given the same starting position.
			camera.transform.localPosition = new Vector3(0, 0, -10);
			var cam = camera.AddComponent<Camera>();
			camera.AddComponent<Display>();
			Add<CameraLimit>(camera, "_initPos", new Vector3(0, 0, -10));
			Named["Camera"] = cam;

			var canvas = SceneCanvas;
			// Made with no click target, then bound on the next line to a ZoomButton added to the
			// button's own object, which holds the camera.
			var zoomButton = Button("ZoomButton", canvas, -860, 450, null, null, null, 100, 100);
			zoomButton.onClick.AddPersistentListener(Add<ZoomButton>(zoomButton.gameObject, "_mainCamera", cam), "clickZoomButton");

			// Must come before PlayerCollider below, because that line reads "EventButton" and
			// "EventAreaKeeper", which only exist in Named once this call has made them.
			MakeEventMachinery(canvas);
			Add<PlayerCollider>(Get<GameObject>("Player"), "_eventButton", Get<Button>("EventButton"), "_eventKeeper", Get<EventAreaKeeper>("EventAreaKeeper"),
				"_buttonImageList", List(Sprite("button_door"), Sprite("button_fishing"), Sprite("button_event")));
			// Only the base camp gets the item box handler, registered as "ItemBoxData".
			if (scene == "BaseCampScene") { Named["ItemBoxData"] = Obj("ItemBoxData").AddComponent<ItemBoxDataHandler>(); }
		}

		/// <summary>The event button, the message and select windows, the area keeper and the EventManager.</summary>
		public static void MakeEventMachinery(Transform canvas)
		{
			var keeper = Obj("EventAreaKeeper").AddComponent<EventAreaKeeper>();
			Named["EventAreaKeeper"] = keeper;
			var pause = Get<PauseTimer>("PauseTimer");

			// The event button starts with both its image and its Button component disabled, so it
			// neither shows nor reacts until they are enabled.
			var eventButtonObj = UI("EventButton", canvas, 760, -380, 160, 160);
			var eventImage = eventButtonObj.AddComponent<Image>();
			eventImage.sprite = Sprite("event_button");
			eventImage.enabled = false;
			var eventButton = eventButtonObj.AddComponent<Button>();
			eventButton.targetGraphic = eventImage;
			eventButton.enabled = false;
			// This one PauseTimer on the button is shared: all three windows below give it to
			// their EventWindowTimeStopper.
			var eventPause = eventButtonObj.AddComponent<PauseTimer>();
			var player = eventButtonObj.AddComponent<EventPlayerButton>();
			// A click goes to EventPlayerButton.clickEventButton. The windows' yes and no buttons
			// below call the same component.
			eventButton.onClick.AddPersistentListener(player, "clickEventButton");
			Named["EventButton"] = eventButton;
			Named["EventPlayerButton"] = player;

			var message = Window("MessageWindow", canvas);
			var messageText = Text("MessageText", message.transform, 0, -200, "", 1000, 200);
			Add<EventMessageUpdator>(message, "_areaKeeper", keeper, "_messageText", messageText);
			Add<EventWindowTimeStopper>(message, "_timer", eventPause);
			// A full-screen image laid over the message window. A tap anywhere while the message
			// shows reaches EventMessageTouchArea, which holds the EventPlayerButton.
			var touchArea = Image("MessageTouchArea", message.transform, 0, 0, Screen.width, Screen.height, Sprite("message_touch"));
			Add<EventMessageTouchArea>(touchArea.gameObject, "_eventButton", player);

			var select = Window("SelectWindow", canvas);
			var selectText = Text("SelectText", select.transform, 0, 100, "", 1000, 200);
			Add<EventMessageUpdator>(select, "_areaKeeper", keeper, "_messageText", selectText);
			Add<EventWindowTimeStopper>(select, "_timer", eventPause);
			var yes = Button("YesButton", select.transform, -150, -200, player, "clickYesButton");
			Button("NoButton", select.transform, 150, -200, player, "clickNoButton");

			var material = Window("SelectMaterialWindow", canvas);
			var materialText = Text("SelectMaterialText", material.transform, 0, 250, "", 1000, 120);
			Add<EventMessageUpdator>(material, "_areaKeeper", keeper, "_messageText", materialText);
			Add<EventWindowTimeStopper>(material, "_timer", eventPause);
			var texts = new List<Text>();
			// Four material rows at y 120, 60, 0 and -60 (120 - i * 60).
			for (int i = 0; i < 4; i++) { texts.Add(Text("MaterialText" + i, material.transform, 0, 120 - i * 60)); }
			Add<EventSelectMaterialUpdator>(material, "_textList", texts, "_defaultColor", Color.white, "_notEnoughColor", Color.red);
			var materialYes = Button("MaterialYesButton", material.transform, -150, -200, player, "clickYesButton");
			Button("MaterialNoButton", material.transform, 150, -200, player, "clickNoButton");

			// Both yes buttons, simple and material, go into one list on the EventPlayerButton
			// along with the three windows.
			Set(player, "_eventArea", keeper, "_messageWindow", message, "_selectSimpleWindow", select,
				"_selectMaterialWindow", material, "_selectYesButtons", List(yes, materialYes));

			// Starts empty; AddEventArea fills it with the areas that other parts of the scene
			// add.
			var areas = new List<EventArea>();
			Named["EventAreas"] = areas;
			var manager = Obj("EventManager");
			manager.AddComponent<EventCSVLoader>();
			Add<EventManager>(manager, "_eventList", areas);
		}

		static void MakePlayer(string scene)
		{
			// The player starts two units below the map's centre.
			var player = Obj("Player", null, 0, -2);
			player.tag = "Player";
			Named["Player"] = player;
			var center = Obj("PlayerCenter", player.transform, 0, -0.5f);
			// Gravity is switched off, so the body only moves when it is driven.
			var body = Add<Rigidbody2D>(player, "gravityScale", 0f);
			Add<CircleCollider2D>(player, "radius", 0.4f, "offset", new Vector2(0, -0.5f));
			// Starts in PlayerDown. There are eight direction clips plus the fishing clip, all
			// passed the same arguments.
			var animator = Animator(player, "PlayerDown",
				Clip("PlayerRight", 1, null, true), Clip("PlayerRightUp", 1, null, true), Clip("PlayerUp", 1, null, true),
				Clip("PlayerLeftUp", 1, null, true), Clip("PlayerLeft", 1, null, true), Clip("PlayerLeftDown", 1, null, true),
				Clip("PlayerDown", 1, null, true), Clip("PlayerRightDown", 1, null, true), Clip("PlayerFishing", 1, null, true));
			// At 100 pixels a unit, the 64 by 96 sprite is 0.64 by 0.96 world units.
			player.AddComponent<SpriteRenderer>().sprite = Sprite("player", 64, 96);

			var state = player.AddComponent<PlayerMoveState>();
			// PlayerMove comes before PlayerTouch: ApplicationPauseHandler saves through the first
			// ApplicationPauseInterface on the player (position and place; the facing is saved each frame).
			var move = player.AddComponent<PlayerMove>();
			var touch = Add<PlayerTouch>(player, "_playerCenter", center);
			var angle = Add<PlayerAngleAnimation>(player, "_animator", animator);

			// The arrival arrow is a root object, not a child of the player, and starts hidden.
			var arrowObj = Obj("ArriveArrow");
			var arrow = arrowObj.AddComponent<SpriteRenderer>();
			arrow.sprite = Sprite("arrow", 32, 32);
			arrowObj.SetActive(false);
			var arrive = Add<PlayerArriveArrow>(player, "_arrow", arrow);

			var footParent = Obj("FootPrints");
			var left = Prefab("FootPrintLeft", go => { var r = go.AddComponent<SpriteRenderer>(); r.sprite = Sprite("foot_left", 16, 16); Add<PlayerFootPrint>(go, "_footPrintImage", r); });
			var right = Prefab("FootPrintRight", go => { var r = go.AddComponent<SpriteRenderer>(); r.sprite = Sprite("foot_right", 16, 16); Add<PlayerFootPrint>(go, "_footPrintImage", r); });
			var feet = new List<Vector3>();
			// Eight identical foot offsets of 0.6 units below the player. The left side gets its
			// own new list holding the same eight values.
			for (int i = 0; i < 8; i++) { feet.Add(new Vector3(0, -0.6f, 0)); }
			var footPrint = Add<PlayerFootPrintCreator>(player, "_parent", footParent, "_prefabLeft", left, "_prefabRight", right,
				"_rightList", feet, "_leftList", new List<Vector3>(feet));

			// PlayerMove is wired to the pieces made above and moves at a speed of 2.
			Set(move, "_moveState", state, "_arriveArrow", arrive, "_touch", touch, "_angleAnime", angle,
				"_footPrint", footPrint, "_rigidbody", body, "_playerCenter", center, "_playerSpeed", 2f);
			player.AddComponent<ApplicationPauseHandler>();
		}
	}
}
