// GrasslandScene: the trap spots. A TrapEventManager keeps each spot's trap, day and meat;
// each "Trap" event area has a TrapEventHandler with its small and big trap images. The spots share
// the select window (the bag, only traps pressable), the get window and the item keeper.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class Traps
	{
		/// <summary>The spots on the grassland map (world units).</summary>
		public static readonly Vector2[] Spots = { new Vector2(3, -2), new Vector2(-3, -2) };

		[ScenePart("GrasslandScene")]
		static void Make()
		{
			var canvas = SceneCanvas;
			var manager = Obj("TrapEventManager").AddComponent<TrapEventManager>();
			var keeper = Obj("TrapInfoKeeper", canvas).AddComponent<ItemInfoKeeper>();
			var selector = Add<TrapSelector>(Obj("TrapSelector"), "_smallSuccessPercent", 60f, "_bigSuccessPercent", 80f,
				"_smallMeatList", List(Meat(Assets.Rabbit, 80f), Meat(Assets.Bird, 20f)),
				"_bigMeatList", List(Meat(Assets.Rabbit, 40f), Meat(Assets.Bird, 60f)));

			// The select window: the bag's items, only traps pressable; a trap shows its details with a use button.
			var select = Fishing.SelectWindow("TrapSelectWindow", "Trap", StaticTextKey.TEXTKEY.PLEASE_SELECT_TRAP, keeper, manager, "releaseTrap", "TrapUseButton");
			var setter = Add<TrapButtonDataSetter>(select.window, "_mEvent", manager, "_infoKeeper", keeper, "_itemViewWindow", select.view);
			Add<ItemPrefabCreator>(select.window, "_content", select.list, "_prefab", Fishing.ItemButton("TrapButton", typeof(TrapInfoViewButton), "touchTrapButton"), "_dataSetter", setter);

			// The get window: the meat caught.
			var get = Window("TrapGetWindow", canvas);
			Add<ItemInfoUpdator>(get, "_infoKeeper", keeper, "_itemNameText", Text("MeatNameText", get.transform, 0, -150),
				"_itemImage", Image("MeatImage", get.transform, 0, 50, 200, 200));
			Places.CloseButton("TrapGetCloseButton", get);

			var handlers = new System.Collections.Generic.List<TrapEventHandler>();
			for (int i = 0; i < Spots.Length; i++)
			{
				var area = Places.AddEventArea("Trap", ConstData.EVENT_KIND.QUESTION, Spots[i].x, Spots[i].y);
				handlers.Add(Add<TrapEventHandler>(area.gameObject, "_trapSmallInfo", Assets.Item(Assets.SmallTrap),
					"_trapBigInfo", Assets.Item(Assets.BigTrap), "_trapSmall", TrapImage(area.transform, "SmallTrapImage", "trap_small"),
					"_trapBig", TrapImage(area.transform, "BigTrapImage", "trap_big"), "_trapSelector", selector, "_mEvent", manager,
					"_selectWindow", select.window, "_getWindow", get, "_infoKeeper", keeper));
			}
			Set(manager, "_trapList", handlers);
		}

		static TrapSelector.StructCatchMeat Meat(int item, float percent)
		{
			return Struct<TrapSelector.StructCatchMeat>("_meat", Assets.Item(item), "_percent", percent);
		}

		/// <summary>A trap shown at the spot (hidden until set): open, then closed once it has caught.</summary>
		static TrapCloseImage TrapImage(Transform spot, string name, string sprite)
		{
			var go = Obj(name, spot);
			var render = go.AddComponent<SpriteRenderer>();
			render.sprite = Sprite(sprite + "_open", 64, 64);
			go.SetActive(false);
			return Add<TrapCloseImage>(go, "_openTrap", render.sprite, "_closeTrap", Sprite(sprite + "_close", 64, 64), "_render", render);
		}
	}
}
