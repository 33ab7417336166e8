// Map items and the bag.
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Covers picking up map items and the bag window, checked through the saved bag data and the slot
/// images shown.
/// </summary>
public class BagTests : GameTest
{
	static ItemBagDataHandler Bag { get { return AllDataAccessor.Instance.getBagHandler(); } }

	/// <summary>
	/// Returns the saved bag as item numbers in slot order, for comparison with the Assets
	/// constants.
	/// </summary>
	static List<int> SavedBag() { return ES2.LoadList<ItemSaveInfo>(ItemKey(DataKey.TAG_ITEM_BAG)).Select(i => i.ItemIndex).ToList(); }

	static void GoTo(string scene)
	{
		// Short 0.2 s fades keep trips quick; the wait covers both the scene switch and the end of
		// the fade.
		FadeManager.Instance.LoadLevel(scene, 0.2f, 0.2f);
		WaitUntil(() => Game.SceneName == scene && !FadeManager.Instance.isFading);
	}

	/// <summary>The map item lying there with that item's sprite, or null.</summary>
	static GameObject MapItem(int item)
	{
		var image = Game.Active().FirstOrDefault(o => o.name == "MapItemImage" && o.GetComponent<SpriteRenderer>().enabled
			&& o.GetComponent<SpriteRenderer>().sprite.name == "item" + item);
		return image == null ? null : image.transform.parent.gameObject;
	}

	static void NextDay()
	{
		AllDataAccessor.Instance.getDayTimer().gotoNextDay();
		// Besides moving to the next day, this saves true under the TAG_DEBUG_ITEM_FULL_CREATE
		// event key; after that, the roll check expects every map item to be present.
		ES2.Save(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_DEBUG_ITEM_FULL_CREATE);
	}

	/// <summary>The item sprite a bag slot shows, null when empty.</summary>
	static GameObject BagSlot(int i) { return Game.Active().Where(o => o.name == "BagSlot(Clone)").ElementAtOrDefault(i); }

	static string Slot(int i)
	{
		var image = BagSlot(i).transform.Find("ItemImage").GetComponent<Image>();
		// An empty slot shows a transparent image, so alpha 0 reads as empty (null) whatever
		// sprite is still set.
		return image.color.a > 0 ? image.sprite.name : null;
	}

	static void OpenBag(params int[] items)
	{
		// Items go straight into the bag handler before BagButton is clicked, so the window shows
		// them when it opens.
		foreach (var i in items) { Bag.addItem(i); }
		Assert.True(Game.Click("BagButton"));
	}

	[Fact]
	public void ATappedItemReachedByThePlayerGoesIntoTheBagOnceADay()
	{
		StartSurvival();
		GoTo("GrasslandScene");
		var branch = MapItem(Assets.Branch);
		var log = new List<string>();
		Action<string> add = log.Add;
		// The log listener is attached only around the pickup and is removed in finally, so a
		// failed wait does not leave it attached.
		EngineHost.Log += add;
		try
		{
			TapAt(branch.transform.position);
			WaitUntil(() => Bag.getBagCount() == 1, 5);
		}
		finally { EngineHost.Log -= add; }
		Assert.Contains("[sound] play sound_pickup on SoundManager", log);
		var name = branch.GetComponentInChildren<Text>(true);
		Assert.Equal("树枝", Game.Find("ItemNameText").GetComponent<Text>().text);
		float y = name.transform.localPosition.y;
		Game.Wait(0.4f);
		// The name label rises within 0.4 s, and the item object is gone by 0.9 s.
		Assert.True(name.transform.localPosition.y > y);
		Game.Wait(0.5f);
		Assert.True(branch == null);
		Assert.Equal(new[] { Assets.Branch }, SavedBag());

		GoTo("GrasslandScene");
		// On the same day the picked branch does not come back, while the untouched stone is still
		// there.
		Assert.Null(MapItem(Assets.Branch));
		Assert.NotNull(MapItem(Assets.Stone));
	}

	[Fact]
	public void TheBagShowsItsItemsAndEatingAHealItemRaisesHungerAndLeavesItsBottle()
	{
		StartSurvival();
		// Lowering hunger first leaves room below the cap, so eating the water (shown as 15%) has
		// to raise the saved value, to 65.
		AllDataAccessor.Instance.getHungry().addHungry(-50, true);
		OpenBag(Assets.Branch, Assets.Water);
		// Slot sprites are named item plus the item number: the branch shows as item3 and the
		// water as item8, and the third slot is empty.
		Assert.Equal(new[] { "item3", "item8", null }, new[] { Slot(0), Slot(1), Slot(2) });
		Assert.Null(BagSlot(16));
		Assert.True(BagSlot(1).transform.Find("EatLabel").gameObject.activeSelf);
		Assert.False(BagSlot(0).transform.Find("EatLabel").gameObject.activeSelf);

		// Clicking the second slot (#1) opens the info for the water.
		Assert.True(Game.Click("BagSlot(Clone)#1"));
		Assert.Equal("瓶装水", Game.Find("ItemInfoNameText").GetComponent<Text>().text);
		Assert.Equal("装满清水的瓶子。\n喝完会剩下空瓶。", Game.Find("ItemInfoDescText").GetComponent<Text>().text);
		Assert.Equal("item8", Game.Find("ItemInfoImage").GetComponent<Image>().sprite.name);
		Assert.Equal("15%", Game.Find("HealPercentText").GetComponent<Text>().text);
		Assert.True(Game.Click("EatButton"));
		Assert.Equal(65f, ES2.Load<float>(Player(DataKey.TAG_PLAYER_HUNGRY)), 0);
		// Eating the water replaces it in its slot with an empty bottle, so the bag still holds
		// two items.
		Assert.Equal(new[] { Assets.Branch, Assets.EmptyBottle }, SavedBag());
		Assert.True(Shows("BagWindow"));
	}

	[Fact]
	public void ItemsRollOnceADayAndFailedRollsStayAwayUntilTheNext()
	{
		StartSurvival();
		GoTo("GrasslandScene");
		var mode = AllDataAccessor.Instance.getMode();
		var key = mode.addModeInfo(DataKey.DATAKEY_ONMAP_ITEM_INFO, mode.getMode()) + DataKey.TAG_GET + "GrasslandScene";
		var items = new[] { Assets.Branch, Assets.Stone, Assets.Berry, Assets.Vine, Assets.Coconut, Assets.EmptyBottle };
		var taken = ES2.LoadList<bool>(key);
		Assert.Contains(true, taken);
		// A true flag means that item is kept away today, so exactly the items with false flags
		// lie on the map, in the order of the items array.
		Assert.Equal(taken.Select(t => !t), items.Select(i => MapItem(i) != null));

		GoTo("GrasslandScene");
		// Re-entering on the same day keeps the same flags; only NextDay clears them.
		Assert.Equal(taken, ES2.LoadList<bool>(key));
		NextDay();
		GoTo("GrasslandScene");
		Assert.DoesNotContain(true, ES2.LoadList<bool>(key));
		Assert.All(items, i => Assert.NotNull(MapItem(i)));
	}

	[Fact]
	public void AnItemWalkedOverUntappedStaysAndAFullBagShowsTheFullWindow()
	{
		StartSurvival();
		GoTo("GrasslandScene");
		var branch = MapItem(Assets.Branch);
		// Tapping 0.6 above the branch walks the player next to it without tapping the item
		// itself.
		TapAt(branch.transform.position + new Vector3(0, 0.6f, 0));
		Game.Wait(3);
		var feet = Game.Find("Player").transform.position + new Vector3(0, -0.5f, 0);
		// The feet, half a unit below the player's position, end within 0.9 of the branch, yet
		// nothing is picked up.
		Assert.True(Vector2.Distance(feet, branch.transform.position) < 0.9f);
		Assert.Equal(0, Bag.getBagCount());
		TapAt(new Vector3(0, -2, 0));
		Game.Wait(3);

		// Sixteen logs fill the bag, so the tapped branch cannot be added and the full window
		// opens instead.
		for (int i = 0; i < 16; i++) { Bag.addItem(Assets.Log); }
		TapAt(branch.transform.position);
		WaitUntil(() => Shows("BagFullWindow"), 5);
		Game.Frames(1);
		Assert.Equal(16, SavedBag().Count);
		Assert.Equal("背包满了。", Game.Find("BagFullText").GetComponent<Text>().text);
		Assert.True(Game.Click("BagFullCloseButton"));
		Game.Wait(1);
		// After the full window is closed, the branch still lies on the map.
		Assert.NotNull(MapItem(Assets.Branch));
	}

	[Fact]
	public void TheEmptyBottleIsPickedUpOncePerPlace()
	{
		StartSurvival();
		GoTo("GrasslandScene");
		TapAt(MapItem(Assets.EmptyBottle).transform.position);
		WaitUntil(() => Bag.getBagCount() == 1, 8);
		NextDay();
		GoTo("GrasslandScene");
		Assert.NotNull(MapItem(Assets.Branch));
		// On the next day the branch is back but this place's bottle is not, while another place
		// still has its own bottle.
		Assert.Null(MapItem(Assets.EmptyBottle));
		GoTo("SeaScene");
		Assert.NotNull(MapItem(Assets.EmptyBottle));
	}

	[Fact]
	public void OnlyHealItemsCanBeEatenImportantOnesNotDeletedAndChangeItemsLeaveTheirReplacement()
	{
		StartSurvival();
		OpenBag(Assets.EmptyBottle, Assets.Water, Assets.Branch);
		Assert.True(Game.Click("BagSlot(Clone)#0"));
		// The empty bottle can be neither eaten nor deleted.
		Assert.False(Game.Find("EatButton").GetComponent<Button>().interactable);
		Assert.False(Game.Find("DeleteButton").GetComponent<Button>().interactable);
		Assert.False(Shows("EnergyWindow"));
		Assert.True(Game.Click("ItemBackButton"));
		Assert.True(Game.Click("BagSlot(Clone)#2"));
		Assert.False(Game.Find("EatButton").GetComponent<Button>().interactable);
		Assert.True(Game.Click("DeleteButton"));
		Assert.True(Game.Click("BagSlot(Clone)#1"));
		// After the branch in slot 2 is deleted, the water is still in slot 1; deleting it also
		// leaves its bottle, so two empty bottles remain.
		Assert.True(Game.Click("DeleteButton"));
		Assert.Equal(new[] { Assets.EmptyBottle, Assets.EmptyBottle }, SavedBag());
		Assert.Equal(new[] { "item7", "item7", null }, new[] { Slot(0), Slot(1), Slot(2) });
	}

	[Fact]
	public void SortOrdersTheBagByItemNumber()
	{
		StartSurvival();
		OpenBag(Assets.Coconut, Assets.Log, Assets.Berry, Assets.Log);
		Assert.True(Game.Click("SortButton"));
		Assert.Equal("整理好了。", Game.Find("SortedText").GetComponent<Text>().text);
		Assert.True(Game.Click("SortedCloseButton"));
		// Sorting goes by item number and keeps duplicates: both logs (item0) come first, then the
		// berry (item5) and the coconut (item6).
		Assert.Equal(new[] { Assets.Log, Assets.Log, Assets.Berry, Assets.Coconut }, SavedBag());
		Assert.Equal(new[] { "item0", "item0", "item5", "item6" }, new[] { Slot(0), Slot(1), Slot(2), Slot(3) });
	}
}
