// The makers' debug menu, reachable from the places: every item to take into the bag, a toggle
// for each saved event flag, delete all data, and a jump to a place.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// Every part of the debug menu is built under SharedUI, the same parent as the clock and
	/// hunger windows, not inside a place scene.
	/// </summary>
	public static class DebugMenu
	{
		[ScenePart("TitleScene", 90)]
		static void Panel()
		{
			var sharedUI = Get<Transform>("SharedUI");
			var panel = Window("DebugPanel", sharedUI);
			// The menu button only calls SetActive(true) on the panel; the close button at (860,
			// 480) is the only way shown to hide it again.
			Button("DebugMenuButton", sharedUI, -860, 300, panel, "SetActive", true, 100, 100);
			Places.CloseButton("DebugCloseButton", panel, 860, 480);

			var content = UI("DebugItemContent", panel.transform, -600, 0, 500, 900);
			var keeper = Obj("DebugItemKeeper", panel.transform).AddComponent<ItemInfoKeeper>();
			// One column of 400 by 30 cells with no gap, the same size the entry prefab gives
			// itself, so the entries stack as a plain list.
			Add<GridLayoutGroup>(content, "cellSize", new Vector2(400, 30), "spacing", Vector2.zero, "constraintCount", 1);
			var group = content.AddComponent<ToggleGroup>();
			// The group goes to the data setter as _group; allowing switch-off lets every entry
			// toggle be off at once, as it is before anything is chosen.
			group.allowSwitchOff = true;
			var setter = Add<DebugItemDataSetter>(Obj("DebugItemDataSetter", panel.transform), "_infoKeeper", keeper,
				"_nameText", Text("DebugItemName", panel.transform, -100, 300), "_descText", Text("DebugItemDescription", panel.transform, -100, 200, "", 400, 120),
				"_itemImage", Image("DebugItemImage", panel.transform, -100, 50, 128, 128), "_group", group);
			Add<AllItemPrefabCreator>(panel, "_content", content, "_prefab", DebugItemPrefab(), "_dataSetter", setter);
			Add<DisableAllDelete>(panel, "_history", content);

			// The get button reads the same keeper the setter fills, and it needs an object
			// already registered as BagFullWindow.
			var get = Add<DebugItemGetButton>(Obj("DebugItemGet", panel.transform), "_infoKeeper", keeper, "_bagFullWindow", Get<GameObject>("BagFullWindow"));
			Button("DebugGetButton", panel.transform, -100, -100, get, "getItem");

			var flags = new System.Type[]
			{
				typeof(DebugBatRemoveEventDetailHandler), typeof(DebugBigBirdEventDtailHandler), typeof(DebugBoatEventDetailHandler),
				typeof(DebugBridgeRepairEventDetailHandler), typeof(DebugCookingFireEventDetailHandler), typeof(DebugItemFullCreateHandler),
				typeof(DebugIvyEventDetailHandler), typeof(DebugMonkeyRescueEventDetailHandler), typeof(DebugRobotRepairEventDetailHandler),
				typeof(DebugRockBreakEventDetailHandler), typeof(DebugRuinOpenDoor1EventDetailHandler), typeof(DebugRuinOpenDoor2EventDetailHandler),
				typeof(DebugThroughDiskEventDtailHandler), typeof(DebugThroughRodEventDetailHandler),
			};
			for (int i = 0; i < flags.Length; i++)
			{
				// Cuts the type name down to a short label. DebugBigBirdEventDtailHandler loses
				// Debug and then the misspelled EventDtailHandler, which leaves BigBird.
				// DebugItemFullCreateHandler only matches the last Replace and gives
				// ItemFullCreate. EventDetailHandler has to be removed before Handler, or
				// EventDetail would be left behind.
				var name = flags[i].Name.Replace("Debug", "").Replace("EventDetailHandler", "").Replace("EventDtailHandler", "").Replace("Handler", "");
				// Two columns 350 apart and rows 100 apart: i = 0 sits at (300, 400) and i = 13 at
				// (650, -200), so the fourteen types fill seven rows.
				var toggle = Toggle("Debug" + name + "Toggle", panel.transform, 300 + (i % 2) * 350, 400 - (i / 2) * 100, false, null, null, null, 300, 80);
				// The label starts as OFF to match the toggle's initial false.
				Text("Text", toggle.transform, 0, 0, "OFF", 100, 40);
				// The explicit cast fails for any listed component type that does not derive from
				// BaseDebugEventDetailHandler.
				var detail = (BaseDebugEventDetailHandler)toggle.gameObject.AddComponent(flags[i]);
				var handler = Add<DebugEventHandler>(toggle.gameObject, "_toggle", toggle, "_detailHandler", detail);
				// Each change of this toggle goes to its own DebugEventHandler, which holds the
				// toggle and its detail handler.
				toggle.onValueChanged.AddPersistentListener(handler, "changeEventState");
			}

			var delete = Obj("DebugDelete", panel.transform).AddComponent<DebugButton>();
			Button("DebugDeleteButton", panel.transform, -100, -250, delete, "deleteAllData");
			// The jump always goes to WaterfallScene, with one second out and one second in; the
			// mover on the same object carries the position (3, 2, 0).
			var fader = Add<SceneFader>(Obj("DebugFader", panel.transform), "_sceneName", "WaterfallScene", "_exitTime", 1f, "_enterTime", 1f);
			var mover = Add<DebugSceneMover>(fader.gameObject, "_fader", fader, "_pos", new Vector3(3, 2, 0));
			Button("DebugMoveButton", panel.transform, -100, -400, mover, "changeScene");
		}

		/// <summary>A list entry: a toggle whose click shows the item, with its name and heal labels.</summary>
		static GameObject DebugItemPrefab()
		{
			return Prefab("DebugItem", go =>
			{
				((RectTransform)go.transform).sizeDelta = new Vector2(400, 30);
				go.AddComponent<Image>().sprite = Sprite("debug_item");
				var toggle = go.AddComponent<Toggle>();
				toggle.onValueChanged.AddPersistentListener(go.AddComponent<DebugItemInfoViewButton>(), "clickViewButton");
				Text("ItemNameText", go.transform, -80, 0, "", 200, 40);
				Text("HealValueText", go.transform, 100, 0, "", 120, 40);
			}, true);
		}
	}
}
