// The bag on the shared root: the bag button, the bag window with its 16 slots, the item
// window (name, description, image, energy, eat and delete), the sort button with its "sorted"
// window, and the bag-full window that map items open. All live under SharedUI, shown in places.
// Named: "BagWindow", "ItemWindow", "ItemInfoKeeper", "BagFullWindow".
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Bag
	{
		[ScenePart("TitleScene", -90)]
		static void Windows()
		{
			var ui = Get<Transform>("SharedUI");
			var bagHandler = Get<ItemBagDataHandler>("ItemBagDataHandler");

			var bag = Window("BagWindow", ui);
			var pause = bag.AddComponent<PauseTimer>();
			var open = Button("BagButton", ui, 860, -140, bag, "SetActive", true, 120, 120);
			open.onClick.AddPersistentListener(pause, "stopTimer");
			var close = Places.CloseButton("BagCloseButton", bag, 300, -420);
			close.onClick.AddPersistentListener(pause, "startTimer");

			// The slot grid (a layout group in the scene): 4 by 4 slots of 160 pixels.
			var content = UI("BagContent", bag.transform, 0, 60, 640, 640);
			Add<GridLayoutGroup>(content, "cellSize", new Vector2(140, 140), "spacing", new Vector2(20, 20), "constraintCount", 4);
			var slot = SlotPrefab();

			var item = Window("ItemWindow", ui);
			var keeper = item.AddComponent<ItemInfoKeeper>();
			var setter = Add<BagItemButtonDataSetter>(bag, "_itemInfoWindow", item, "_bagWindow", bag, "_infoKeeper", keeper);
			Add<ItemPrefabCreator>(bag, "_content", content, "_prefab", slot, "_dataSetter", setter);
			Add<DisableAllDelete>(bag, "_history", content);

			var energy = Image("EnergyWindow", item.transform, 250, 100, 200, 60, Sprite("energy"));
			Text("HealPercentText", energy.transform, 0, 0, "", 200, 60);
			Add<ItemInfoUpdator>(item, "_infoKeeper", keeper, "_itemNameText", Text("ItemInfoNameText", item.transform, 0, 350),
				"_itemDescText", Text("ItemInfoDescText", item.transform, 0, -100, "", 800, 160),
				"_itemImage", Image("ItemInfoImage", item.transform, 0, 150, 256, 256, Sprite("slot_empty")), "_energy", energy.gameObject);
			var handle = Add<ItemHandleButton>(item, "_itemKeeper", keeper, "_hungry", Get<HungryUpdator>("HungryUpdator"));
			var eatButton = ItemButton("EatButton", item, -250, handle, "clickItemEatButton", bag);
			var deleteButton = ItemButton("DeleteButton", item, 0, handle, "clickItemDeleteButton", bag);
			Add<ItemEatUpdator>(item, "_infoKeeper", keeper, "_eatButton", eatButton);
			Add<ItemDeleteUpdator>(item, "_infoKeeper", keeper, "_deleteButton", deleteButton);
			Places.CloseButton("ItemBackButton", item, 250, -350).onClick.AddPersistentListener(bag, "SetActive", true);

			// Sorting rebuilds the slots through the "sorted" message, which returns to the bag.
			var sorted = Window("SortedWindow", ui);
			Message(sorted, "SortedText", StaticTextKey.TEXTKEY.SORTED);
			Places.CloseButton("SortedCloseButton", sorted).onClick.AddPersistentListener(bag, "SetActive", true);
			var sort = Button("SortButton", bag.transform, -300, -420, bag.AddComponent<ItemBoxSortHandler>(), "sort");
			sort.onClick.AddPersistentListener(bag, "SetActive", false);
			sort.onClick.AddPersistentListener(sorted, "SetActive", true);

			var full = Window("BagFullWindow", ui);
			Message(full, "BagFullText", StaticTextKey.TEXTKEY.FULL_BAG);
			Places.CloseButton("BagFullCloseButton", full);
			Set(bagHandler, "_fullWindow", full);

			Named["BagWindow"] = bag;
			Named["ItemWindow"] = item;
			Named["ItemInfoKeeper"] = keeper;
			Named["BagFullWindow"] = full;
		}

		/// <summary>The slot prefab: a button with the item's image ("ItemImage", clear while empty)
		/// and the eat label, opening the item window.</summary>
		static GameObject SlotPrefab()
		{
			var was = EngineHost.CreatingAssets;
			EngineHost.CreatingAssets = true;
			try
			{
				var go = UI("BagSlot", null, 0, 0, 140, 140);
				var frame = go.AddComponent<Image>();
				frame.sprite = Sprite("slot_frame");
				var image = Image("ItemImage", go.transform, 0, 0, 120, 120, Sprite("slot_empty"));
				image.color = new Color(1, 1, 1, 0);
				image.raycastTarget = false;
				var eat = Image("EatLabel", go.transform, 40, -50, 60, 30, Sprite("eat_label"));
				eat.raycastTarget = false;
				eat.gameObject.SetActive(false);
				var view = Add<ItemInfoViewButton>(go, "_eatLabel", eat);
				var b = go.AddComponent<Button>();
				b.targetGraphic = frame;
				b.onClick.AddPersistentListener(view, "clickViewButton");
				return go;
			}
			finally { EngineHost.CreatingAssets = was; }
		}

		/// <summary>An item window button: its action on the chosen slot, then back to the bag.</summary>
		static Button ItemButton(string name, GameObject window, float x, ItemHandleButton handle, string method, GameObject bag)
		{
			var b = Button(name, window.transform, x, -350, handle, method);
			b.gameObject.AddComponent<CanvasGroup>();
			b.onClick.AddPersistentListener(window, "SetActive", false);
			b.onClick.AddPersistentListener(bag, "SetActive", true);
			return b;
		}

		static void Message(GameObject window, string name, StaticTextKey.TEXTKEY key)
		{
			Add<StaticText>(window, "_key", key, "_text", Text(name, window.transform, 0, 100, "", 800, 120));
		}
	}
}
