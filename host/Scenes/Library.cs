// BaseCampScene: the item library, the third tab of the item box window. It lists every item
// of the item list 16 to a page; items obtained in either mode show their image and open their
// details, the others show the question mark and cannot be pressed. The tab shows no box pages,
// level-up or sort (ItemBoxSortHandler ignores a tab name other than the bag's and the box's).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Library
	{
		[ScenePart("BaseCampScene", 11)]
		static void Make()
		{
			var window = Get<GameObject>("ItemBoxWindow");
			var keeper = Get<ItemInfoKeeper>("ItemBoxKeeper");
			var panel = UI("LibraryPanel", window.transform, 0, 20, 900, 760);
			panel.SetActive(false);
			var content = UI("LibraryContent", panel.transform, 0, 40, 800, 600);
			Add<GridLayoutGroup>(content, "cellSize", new Vector2(160, 130), "spacing", new Vector2(20, 20), "constraintCount", 4);

			var info = ItemBox.DetailWindow("LibraryInfoWindow", window, keeper);
			Button("LibraryBackButton", info.transform, 0, -350, info, "SetActive", false);

			var pages = panel.AddComponent<LibraryPageManager>();
			var prev = Button("LibraryPrevButton", panel.transform, -150, -380, pages, "clickPrevButton");
			var next = Button("LibraryNextButton", panel.transform, 150, -380, pages, "clickNextButton");
			prev.interactable = next.interactable = false;
			var delete = Add<DisableAllDelete>(content, "_history", content);
			var setter = Add<LibraryItemButtonDataSetter>(content, "_itemInfoWindow", info, "_infoKeeper", keeper, "_questionImage", Sprite("question"));
			var creator = Add<LibraryPrefabCreator>(content, "_content", content, "_prefab", ItemBox.Slot("LibrarySlot", true),
				"_dataSetter", setter, "_pageManager", pages);
			Set(pages, "_prevButton", prev, "_nextButton", next, "_pageText", Text("LibraryPageText", panel.transform, 0, -380, "", 120),
				"_libraryPrefabCreator", creator, "_delete", delete);

			var sort = Get<GameObject>("ItemBoxSortButton");
			foreach (var shows in Get<List<List<GameObject>>>("ItemBoxTabShows")) { shows.Add(sort); }
			foreach (var list in Get<List<List<GameObject>>>("ItemBoxTabHides")) { list.Add(panel); }
			var hides = List(window.transform.Find("BagPanel").gameObject, window.transform.Find("BoxPanel").gameObject, sort);
			ItemBox.Tab("LibraryTab", 0, false, Get<ToggleGroup>("ItemBoxTabs"), List(panel), hides,
				Get<ItemBoxPageManager>("ItemBoxPages"), false, "itemLibrary", Get<ItemBoxSortHandler>("ItemBoxSort"));
		}
	}
}
