// BaseCampScene: the item box. The "ItemBox" event area opens the box window (bag and box
// tabs, pages, deposit and pull-out, sort); its level-up button leads to the upgrade's material
// window and its close button ends the event (both pass EventEndState values to clickBoxButton).
// The box's image on the map changes with its level behind a fade.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// The box window's shared pieces (window, keeper, sorter, tab group, page manager, tab lists
	/// and sort button) are stored in Named, so the library part can extend this same window.
	/// </summary>
	public static class ItemBox
	{
		/// <summary>Where the box stands on the base camp map (world units), clear of the pot's area.</summary>
		public static readonly Vector2 Position = new Vector2(-5, 2);

		/// <summary>
		/// Must run before the library part, which reads the Named entries stored here.
		/// </summary>
		[ScenePart("BaseCampScene", 10)]
		static void Make()
		{
			var box = Get<ItemBoxDataHandler>("ItemBoxData");
			var canvas = SceneCanvas;

			var images = new List<GameObject>();
			// Three level images, ItemBoxLevel1 to ItemBoxLevel3, stand at the same spot;
			// EventImageChanger gets them in level order, so list index 0 is level 1.
			for (int level = 1; level <= 3; level++)
			{
				var image = Obj("ItemBoxLevel" + level, null, Position.x, Position.y);
				image.AddComponent<SpriteRenderer>().sprite = Sprite("itembox_level" + level, 96, 80);
				images.Add(image);
			}

			var area = Places.AddEventArea("ItemBox", ConstData.EVENT_KIND.QUESTION, Position.x, Position.y, 1f, false).gameObject;
			var changer = Add<EventImageChanger>(area, "_objects", images);
			// Upgrade costs: level 1 needs 3 logs and 3 vines, and level 2 needs 5 logs, 5 stones
			// and 2 ropes. With three images there are two upgrades, so there is no level-3 list.
			var confirm = Add<EventLevelUpConfirmer>(area, "_itemBox", box,
				"_level1Materials", List(Material(Assets.Log, 3), Material(Assets.Vine, 3)),
				"_level2Materials", List(Material(Assets.Log, 5), Material(Assets.Stone, 5), Material(Assets.Rope, 2)));
			var handler = Add<ItemBoxEventHandler>(area, "_levelConfirm", confirm, "_changeImage", changer);

			var window = Window("ItemBoxWindow", canvas);
			var keeper = window.AddComponent<ItemInfoKeeper>();
			var sorter = Add<ItemBoxSortHandler>(window, "_boxHandler", box);
			Named["ItemBoxWindow"] = window;
			Named["ItemBoxKeeper"] = keeper;
			Named["ItemBoxSort"] = sorter;

			// The bag tab's slots and the box tab's slots (a page of the box).
			var bagPanel = UI("BagPanel", window.transform, 0, 20, 900, 700);
			var bagContent = UI("BagContent", bagPanel.transform, 0, 0, 800, 600);
			// The bag tab starts chosen, so the box panel starts hidden.
			var boxPanel = UI("BoxPanel", window.transform, 0, 20, 900, 700);
			boxPanel.SetActive(false);
			var boxContent = UI("BoxContent", boxPanel.transform, 0, 0, 800, 600);
			var boxPages = boxPanel.AddComponent<ItemBoxPageManager>();
			// Deposit and pull-out both act on the one keeper that every slot and detail window
			// here shares, so the item moved is the one last chosen.
			var handle = Add<ItemBoxHandleButton>(window, "_itemKeeper", keeper, "_itemBox", box, "_pageManager", boxPages);

			var deposit = DetailWindow("DepositWindow", window, keeper);
			var depositButton = Button("DepositButton", deposit.transform, -150, -350, handle, "clickItemDepositButton");
			Add<ItemDepositUpdator>(deposit, "_infoKeeper", keeper, "_depositButton", depositButton, "_itemBox", box);
			// Both after a deposit and after only backing out, the detail window closes and the
			// bag slots show again.
			Back(depositButton, deposit, bagContent);
			Back(Button("DepositBackButton", deposit.transform, 150, -350), deposit, bagContent);

			var pullOut = DetailWindow("PullOutWindow", window, keeper);
			var pullOutButton = Button("PullOutButton", pullOut.transform, -150, -350, handle, "clickItemPullOutButton");
			Add<ItemPullOutUpdator>(pullOut, "_infoKeeper", keeper, "_pullOutButton", pullOutButton);
			// The pull-out window closes the same way but returns to the box slots.
			Back(pullOutButton, pullOut, boxContent);
			Back(Button("PullOutBackButton", pullOut.transform, 150, -350), pullOut, boxContent);

			// Four columns of 160 with 20-wide gaps take 4 * 160 + 3 * 20 = 700 of the 800-wide
			// content.
			Add<GridLayoutGroup>(bagContent, "cellSize", new Vector2(160, 130), "spacing", new Vector2(20, 20), "constraintCount", 4);
			Add<GridLayoutGroup>(boxContent, "cellSize", new Vector2(160, 130), "spacing", new Vector2(20, 20), "constraintCount", 4);
			Add<DisableAllDelete>(bagContent, "_history", bagContent);
			var bagSetter = Add<BagItemButtonDataSetter>(bagContent, "_itemInfoWindow", deposit, "_bagWindow", bagContent, "_infoKeeper", keeper);
			Add<ItemPrefabCreator>(bagContent, "_content", bagContent, "_prefab", Slot("BagSlot"), "_dataSetter", bagSetter);

			// The box's DisableAllDelete is kept in a variable, unlike the bag's, because the page
			// manager receives it as _disable along with the box's prefab creator.
			var boxDelete = Add<DisableAllDelete>(boxContent, "_history", boxContent);
			var boxSetter = Add<BagItemButtonDataSetter>(boxContent, "_itemInfoWindow", pullOut, "_bagWindow", boxContent, "_infoKeeper", keeper);
			var boxCreator = Add<ItemBoxPrefabCreator>(boxContent, "_content", boxContent, "_prefab", Slot("BoxSlot"),
				"_dataSetter", boxSetter, "_itemBox", box, "_pageManager", boxPages);

			// The page bar starts hidden and its buttons non-interactable, since the bag tab is
			// chosen first.
			var pageObj = UI("BoxPage", window.transform, 0, -380, 400, 80);
			pageObj.SetActive(false);
			var prev = Button("BoxPrevButton", pageObj.transform, -150, 0, boxPages, "clickPrevButton");
			var next = Button("BoxNextButton", pageObj.transform, 150, 0, boxPages, "clickNextButton");
			prev.interactable = next.interactable = false;
			// Level-up ends the event with EVENT_YES, passed as an int, and hides the window. The
			// button starts hidden and is given to both the page manager and the handler.
			var levelUp = Button("LevelUpButton", window.transform, 600, -380, handler, "clickBoxButton", (int)BaseEventHandler.EventEndState.EVENT_YES);
			levelUp.onClick.AddPersistentListener(window, "SetActive", false);
			levelUp.gameObject.SetActive(false);
			Set(boxPages, "_prevButton", prev, "_nextButton", next, "_pageText", Text("BoxPageText", pageObj.transform, 0, 0, "", 120),
				"_pageObj", pageObj, "_disable", boxDelete, "_prefabCreator", boxCreator, "_levelUpButton", levelUp.gameObject);

			// Closing ends the event with EVENT_END and hides the window.
			var close = Button("ItemBoxCloseButton", window.transform, 800, 420, handler, "clickBoxButton", (int)BaseEventHandler.EventEndState.EVENT_END);
			close.onClick.AddPersistentListener(window, "SetActive", false);

			// Tabs: the chosen one shows its panel, and only the box tab shows the pages and level-up.
			var group = UI("ItemBoxTabs", window.transform, 0, 430, 900, 80).AddComponent<ToggleGroup>();
			// The library part adds the sort button to both shows lists and its own panel to both
			// hides lists, so these lists must stay the same objects the tabs hold.
			var bagShows = List(bagPanel);
			var bagHides = List(boxPanel);
			var boxShows = List(boxPanel);
			var boxHides = List(bagPanel);
			// Only the box tab passes pageView true, and the bag tab starts on.
			Tab("BagTab", -400, true, group, bagShows, bagHides, boxPages, false, "itemBag", sorter);
			Tab("BoxTab", -200, false, group, boxShows, boxHides, boxPages, true, "itemBox", sorter);
			Named["ItemBoxTabs"] = group;
			Named["ItemBoxPages"] = boxPages;
			Named["ItemBoxTabShows"] = List(bagShows, boxShows);
			Named["ItemBoxTabHides"] = List(bagHides, boxHides);

			// Sort the chosen tab, then a window says so; its button shows the slots again.
			var sorted = Window("SortedWindow", window.transform);
			var sortedText = Text("SortedText", sorted.transform, 0, 100);
			Add<StaticText>(sortedText.gameObject, "_key", StaticTextKey.TEXTKEY.SORTED, "_text", sortedText);
			var ok = Button("SortedOkButton", sorted.transform, 0, -200, sorted, "SetActive", false);
			// Both slot areas are shown again; the area of the tab not chosen stays unseen,
			// because its panel is inactive.
			ok.onClick.AddPersistentListener(bagContent, "SetActive", true);
			ok.onClick.AddPersistentListener(boxContent, "SetActive", true);
			// Sorting hides both slot areas and opens the sorted window, whose OK button brings
			// them back.
			var sort = Button("SortButton", window.transform, 600, 420, sorter, "sort");
			sort.onClick.AddPersistentListener(bagContent, "SetActive", false);
			sort.onClick.AddPersistentListener(boxContent, "SetActive", false);
			sort.onClick.AddPersistentListener(sorted, "SetActive", true);
			Named["ItemBoxSortButton"] = sort.gameObject;

			// A full-screen black image at alpha 0, kept hidden, for FadeEventCoroutine to fade
			// over the map while the box's image changes.
			var fadeImage = Image("ItemBoxFade", canvas, 0, 0, Screen.width, Screen.height, Sprite("fade"));
			fadeImage.color = new Color(0, 0, 0, 0);
			fadeImage.gameObject.SetActive(false);
			Set(handler, "_fade", Add<FadeEventCoroutine>(area, "_fadeImage", fadeImage), "_itemBoxWindow", window, "_levelUpButton", levelUp);
		}

		/// <summary>
		/// Builds one upgrade material entry: the item taken from Assets.Item and the number
		/// needed.
		/// </summary>
		static EventLevelUpConfirmer.StructEventLevelUpMaterial Material(int item, int num)
		{
			return Struct<EventLevelUpConfirmer.StructEventLevelUpMaterial>("_material", Assets.Item(item), "_num", num);
		}

		/// <summary>A tab toggle of the box window with its off image.</summary>
		public static void Tab(string name, float x, bool on, ToggleGroup group, List<GameObject> shows, List<GameObject> hides,
			ItemBoxPageManager pages, bool pageView, string tabName, ItemBoxSortHandler sorter)
		{
			// The chosen tab is made non-interactable so it cannot be pressed again, and its off
			// image shows only while the tab is not chosen.
			var toggle = Toggle(name, group.transform, x, 0, on, null, null, group);
			toggle.interactable = !on;
			var off = Image(name + "Off", toggle.transform, 0, 0, 160, 60, Sprite("tab_off"));
			off.raycastTarget = false;
			off.gameObject.SetActive(!on);
			var visible = Add<VisibleObject>(toggle.gameObject, "_visibleList", shows, "_invisibleList", hides);
			var tab = Add<ItemBoxTabButton>(toggle.gameObject, "_visible", visible, "_pageManger", pages, "_pageView", pageView,
				"_tabName", tabName, "_sortHandler", sorter, "_offImage", off.gameObject);
			// changeTab hears every value change, both from the tab turned on and from the one the
			// group turns off.
			toggle.onValueChanged.AddPersistentListener(tab, "changeTab");
		}

		/// <summary>A slot prefab: a button with the item's image as the child "ItemImage" (clear until
		/// filled, unless shown).</summary>
		public static GameObject Slot(string name, bool shown = false)
		{
			// When shown is true (library slots), the item image starts opaque; otherwise alpha 0
			// hides the empty image. The image ignores touches so the frame's button receives
			// them.
			return Prefab(name, go =>
			{
				var frame = go.AddComponent<Image>();
				frame.sprite = Sprite("slot_frame");
				var button = go.AddComponent<Button>();
				button.targetGraphic = frame;
				var view = go.AddComponent<ItemInfoViewButton>();
				button.onClick.AddPersistentListener(view, "clickViewButton");
				var image = Image("ItemImage", go.transform, 0, 0, 160, 160);
				image.raycastTarget = false;
				image.color = new Color(1, 1, 1, shown ? 1 : 0);
			});
		}

		/// <summary>An item's details (name, text, image) from the keeper, shown over the window.</summary>
		public static GameObject DetailWindow(string name, GameObject window, ItemInfoKeeper keeper)
		{
			// ItemInfoUpdator fills the name, text and image from the shared keeper, so each
			// detail window shows whatever item that keeper holds.
			var w = Window(name, window.transform);
			Add<ItemInfoUpdator>(w, "_infoKeeper", keeper, "_itemNameText", Text(name + "ItemName", w.transform, 0, 300),
				"_itemDescText", Text(name + "ItemDesc", w.transform, 0, -150, "", 800, 120),
				"_itemImage", Image(name + "ItemImage", w.transform, 0, 80, 256, 256));
			return w;
		}

		/// <summary>
		/// Closes a detail window and shows the slot area again; that area is the one the data
		/// setter is given as _bagWindow.
		/// </summary>
		static void Back(Button button, GameObject window, GameObject content)
		{
			button.onClick.AddPersistentListener(window, "SetActive", false);
			button.onClick.AddPersistentListener(content, "SetActive", true);
		}
	}
}
