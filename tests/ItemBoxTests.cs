// The item box at the base camp.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts survival, fills the bag and box, walks to the box and opens it.</summary>
public abstract class BoxTest : GameTest
{
	/// <summary>
	/// Checks the base camp item box window: moving items between bag and box, disabled buttons
	/// when either side is full, the second page at level three, sorting, upgrading with materials,
	/// and the event button staying enabled while walking from the pot to the box. BoxTest starts
	/// survival, fills bag and box in code, walks to the box and opens it once the event button is
	/// enabled. Slot and SlotImage read the active clone slots in order, and Items maps a search
	/// method over indexes to item ids.
	/// </summary>
	protected static ItemBagDataHandler Bag { get { return AllDataAccessor.Instance.getBagHandler(); } }
	protected static ItemBoxDataHandler Box { get { return Object.FindObjectOfType<ItemBoxDataHandler>(); } }

	protected static void OpenBox(int[] bag, int[] box = null)
	{
		StartSurvival();
		foreach (var i in bag) { Bag.addItem(i); }
		foreach (var i in box ?? new int[0]) { Box.addItem(i); }
		TapAt(ItemBox.Position);
		var button = Game.Find("EventButton").GetComponent<Button>();
		WaitUntil(() => button.enabled);
		Assert.True(Game.Click("EventButton"));
		Assert.True(Shows("ItemBoxWindow"));
	}

	/// <summary>
	/// Takes the n-th active clone of that name, and ElementAt throws if fewer are shown.
	/// </summary>
	protected static GameObject Slot(string name, int n) { return Game.Active().Where(o => o.name == name + "(Clone)").ElementAt(n); }
	protected static string SlotImage(string name, int n) { return Slot(name, n).transform.Find("ItemImage").GetComponent<Image>().sprite.name; }
	/// <summary>
	/// Takes a method group such as Bag.searchBag, so one helper serves both bag and box.
	/// </summary>
	protected static int[] Items(System.Func<int, ItemSaveInfo> at, int count) { return Enumerable.Range(0, count).Select(i => at(i).ItemIndex).ToArray(); }
}

public class ItemBoxTests : BoxTest
{
	[Fact]
	public void TheBoxEventOpensTheWindowAndMovesItemsBothWays()
	{
		OpenBox(new[] { Assets.Log, Assets.Berry });
		// Bag slot 1 is the berry, and depositing it leaves only the log in the bag.
		Assert.True(Game.Click("BagSlot(Clone)#1"));
		Assert.Equal("浆果", Game.Find("DepositWindowItemName").GetComponent<Text>().text);
		Assert.True(Game.Click("DepositButton"));
		Assert.Equal(new[] { Assets.Log }, Items(Bag.searchBag, Bag.getBagCount()));
		Assert.Equal(new[] { Assets.Berry }, Items(Box.searchBox, Box.getBoxCount()));

		Assert.True(Game.Click("BoxTab"));
		// The box tab shows eight slots at the starting level, with the deposited berry first.
		Assert.Equal(8, Game.Active().Count(o => o.name == "BoxSlot(Clone)"));
		Assert.Equal("item5", SlotImage("BoxSlot", 0));
		Assert.True(Game.Click("BoxSlot(Clone)#0"));
		Assert.True(Game.Click("PullOutButton"));
		Assert.Equal(new[] { Assets.Log, Assets.Berry }, Items(Bag.searchBag, Bag.getBagCount()));
		Assert.Equal(0, Box.getBoxCount());
		Assert.True(Game.Click("ItemBoxCloseButton"));
		Assert.False(Shows("ItemBoxWindow"));
		WaitUntil(() => Game.Find("EventButton").GetComponent<Button>().enabled, 1);
	}

	[Fact]
	public void DepositIsDisabledWhenTheBoxIsFullAndPullOutWhenTheBagIsFull()
	{
		// Sixteen stones fill the bag and eight logs fill the box, so deposit and pull out are
		// both disabled.
		OpenBox(Enumerable.Repeat(Assets.Stone, 16).ToArray(), Enumerable.Repeat(Assets.Log, 8).ToArray());
		Game.Click("BagSlot(Clone)#0");
		Assert.False(Game.Find("DepositButton").GetComponent<Button>().interactable);
		Game.Click("DepositBackButton");
		Game.Click("BoxTab");
		Game.Click("BoxSlot(Clone)#0");
		Assert.False(Game.Find("PullOutButton").GetComponent<Button>().interactable);
	}

	[Fact]
	public void AtLevelThreeTheSecondPageIsPulledFromAndLevelUpIsDisabled()
	{
		ES2.Save(3, ItemKey(DataKey.TAG_ITEMBOX_LEVEL));
		ES2.Save(32, ItemKey(DataKey.TAG_ITEMBOX_NUM));
		// At level 3 with 32 slots, 18 items put the berry and log on page two at indexes 16 and
		// 17.
		OpenBox(new int[0], Enumerable.Repeat(Assets.Stone, 16).Concat(new[] { Assets.Berry, Assets.Log }).ToArray());
		Game.Click("BoxTab");
		Assert.False(Game.Find("LevelUpButton").GetComponent<Button>().interactable);
		Assert.True(Shows("ItemBoxLevel3"));
		Assert.Equal("1/2", Game.Find("BoxPageText").GetComponent<Text>().text);
		Assert.True(Game.Click("BoxNextButton"));
		Assert.Equal("item0", SlotImage("BoxSlot", 1));
		Assert.True(Game.Click("BoxSlot(Clone)#1"));
		// Pulling out slot 1 of page two takes the log at 17, leaving the berry at 16 and 17
		// items.
		Assert.True(Game.Click("PullOutButton"));
		Assert.Equal(new[] { Assets.Log }, Items(Bag.searchBag, Bag.getBagCount()));
		Assert.Equal(Assets.Berry, Box.searchBox(16).ItemIndex);
		Assert.Equal(17, Box.getBoxCount());
	}

	[Fact]
	public void SortOrdersOnlyTheChosenTab()
	{
		// Sorting the bag tab puts the log before the berry and leaves the box order alone;
		// sorting the box tab then puts stone before coconut.
		OpenBox(new[] { Assets.Berry, Assets.Log }, new[] { Assets.Coconut, Assets.Stone });
		Assert.True(Game.Click("SortButton"));
		Assert.Equal("整理好了。", Game.Find("SortedText").GetComponent<Text>().text);
		Game.Click("SortedOkButton");
		Assert.Equal(new[] { Assets.Log, Assets.Berry }, Items(Bag.searchBag, 2));
		Assert.Equal(new[] { Assets.Coconut, Assets.Stone }, Items(Box.searchBox, 2));
		Assert.Equal("item0", SlotImage("BagSlot", 0));
		Game.Click("BoxTab");
		Game.Click("SortButton");
		Game.Click("SortedOkButton");
		Assert.Equal(new[] { Assets.Stone, Assets.Coconut }, Items(Box.searchBox, 2));
		Assert.Equal("item1", SlotImage("BoxSlot", 0));
	}

	[Fact]
	public void UpgradeIsRefusedWhileShortThenTakesTheBagFirstThenTheBox()
	{
		OpenBox(new[] { Assets.Log, Assets.Log, Assets.Log, Assets.Vine, Assets.Vine });
		Game.Click("BoxTab");
		Assert.True(Game.Click("LevelUpButton"));
		WaitUntil(() => Shows("SelectMaterialWindow"), 1);
		Assert.False(Shows("ItemBoxWindow"));
		Assert.Equal("・原木×3", Game.Find("MaterialText0").GetComponent<Text>().text);
		Assert.Equal(Color.white, Game.Find("MaterialText0").GetComponent<Text>().color);
		// Three logs are enough but the two vines fall short, so the second line is red and yes is
		// refused.
		Assert.Equal(Color.red, Game.Find("MaterialText1").GetComponent<Text>().color);
		Assert.False(Game.Click("MaterialYesButton"));

		Assert.True(Game.Click("MaterialNoButton"));
		WaitUntil(() => Shows("ItemBoxWindow"), 1);
		// Two vines in the box make four; the upgrade takes three, the bag's two first and then
		// one from the box, leaving one vine there and the berry in the bag.
		Box.addItem(Assets.Vine);
		Box.addItem(Assets.Vine);
		Bag.addItem(Assets.Berry);
		Game.Click("LevelUpButton");
		WaitUntil(() => Shows("SelectMaterialWindow"), 1);
		Assert.True(Game.Click("MaterialYesButton"));
		WaitUntil(() => Shows("MessageWindow"), 5);
		Assert.Equal(2, ES2.Load<int>(ItemKey(DataKey.TAG_ITEMBOX_LEVEL)));
		Assert.Equal(16, ES2.Load<int>(ItemKey(DataKey.TAG_ITEMBOX_NUM)));
		// Level 2 saves 16 slots, and its image replaces level 1 once the fade object is gone.
		Assert.True(Shows("ItemBoxLevel2") && !Shows("ItemBoxLevel1") && !Shows("ItemBoxFade"));
		Assert.Equal(new[] { Assets.Berry }, Items(Bag.searchBag, Bag.getBagCount()));
		Assert.Equal(new[] { Assets.Vine }, Items(Box.searchBox, Box.getBoxCount()));
	}

	[Fact]
	public void WalkingFromThePotToTheBoxLeavesTheBoxEventButtonShown()
	{
		StartSurvival();
		var button = Game.Find("EventButton").GetComponent<Button>();
		foreach (var at in new[] { Cooking.Pot, ItemBox.Position })
		{
			// After four seconds at the pot and then at the box, the button is still enabled, and
			// it opens the box window.
			TapAt(at, 4);
			Assert.True(button.enabled);
		}
		Assert.True(Game.Click("EventButton"));
		Assert.True(Shows("ItemBoxWindow"));
	}
}
