// Recipes found, crafting.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks how recipes are found and crafted. A recipe appears when the last of its materials
/// reaches the bag, and the day timer is paused while its window is open; the first find is
/// followed by the invention tutorial. The craft window lists known recipes with the makeable ones
/// first, shows the selected one and makes it, taking materials from the bag and then the box. The
/// constructor starts survival, Give adds items with a short wait, CloseFoundWindows clears the
/// find windows, and Listed, Select, OpenCraft and Craft drive the craft list.
/// </summary>
public class CraftTests : GameTest
{
	public CraftTests() { StartSurvival(); }

	static ItemBagDataHandler Bag { get { return AllDataAccessor.Instance.getBagHandler(); } }
	static ItemBoxDataHandler Box { get { return GameObject.Find("ItemBoxData").GetComponent<ItemBoxDataHandler>(); } }
	/// <summary>
	/// True while the day timer is stopped, as it is during a found-recipe window.
	/// </summary>
	static bool Paused { get { return AllDataAccessor.Instance.getDayTimer().Pause; } }
	static string TextOf(string name) { return Game.Find(name).GetComponent<Text>().text; }

	/// <summary>An item enters the bag as a pickup would put it there.</summary>
	static void Give(params int[] items)
	{
		// The 0.2 s wait after each item lets a find window open before the next item arrives.
		foreach (var i in items) { Bag.addItem(i); Game.Wait(0.2f); }
	}

	static void CloseFoundWindows()
	{
		// Closes found windows until none is left, then the tutorial that follows the first find.
		while (Shows("RecipeWindow")) { Game.Click("RecipeCloseButton"); Game.Wait(0.1f); }
		if (Shows("InventTutorial")) { Game.Click("InventTutorialCloseButton"); }
	}

	/// <summary>The recipe names of the craft list, top to bottom.</summary>
	static string[] Listed()
	{
		return Game.Find("CraftRecipeList").transform.Cast<Transform>().Select(t => t.Find("RecipeNameText").GetComponent<Text>().text).ToArray();
	}

	static void Select(string recipe)
	{
		// Finds the entry by its shown name, so First throws if the recipe is not listed.
		Game.Find("CraftRecipeList").transform.Cast<Transform>().First(t => t.Find("RecipeNameText").GetComponent<Text>().text == recipe)
			.GetComponent<Toggle>().Press();
		// One frame lets the detail panel follow the toggle.
		Game.Frames(1);
	}

	static void OpenCraft() { Assert.True(Game.Click("CraftButton")); Game.Wait(0.2f); }

	/// <summary>
	/// Both clicks are asserted, so this fails if the selected recipe cannot be made.
	/// </summary>
	static void Craft() { Assert.True(Game.Click("CraftMakeButton")); Assert.True(Game.Click("CraftMadeOkButton")); Game.Wait(0.2f); }

	[Fact]
	public void LastMissingMaterialShowsTheRecipeWithTimeStoppedThenTheTutorial()
	{
		// The craft button stays disabled until a recipe is known.
		Assert.False(Game.Find("CraftButton").GetComponent<Button>().interactable);
		Give(Assets.Stone);
		// A stone alone completes nothing, and the branch then completes the stone axe.
		Assert.False(Shows("RecipeWindow"));
		Give(Assets.Branch);
		Assert.Equal("石斧", TextOf("RecipeItemName"));
		Assert.True(Paused);
		Game.Click("RecipeCloseButton");
		Game.Wait(0.1f);
		Assert.True(Shows("InventTutorial"));
		Assert.False(Paused);
		Assert.True(Game.Find("CraftButton").GetComponent<Button>().interactable);
		// Item-get flags are indexed by item id: stone and branch are set, vine is not.
		var got = ES2.LoadList<bool>(ItemKey(DataKey.TAG_ITEM_GET));
		Assert.True(got[Assets.Stone] && got[Assets.Branch] && !got[Assets.Vine]);
		Assert.True(ES2.LoadList<bool>(DataKey.DATAKEY_ITEM_INFO + DataKey.TAG_ITEM_GET_LIBRARY)[Assets.Branch]);
		// Only the first of seven invention flags is set, and none under the Free mode key, so
		// finds are kept per mode.
		Assert.Equal(new[] { true, false, false, false, false, false, false }, ES2.LoadList<bool>(ItemKey(DataKey.TAG_INVENTION)));
		Assert.DoesNotContain(true, ES2.LoadList<bool>(DataKey.DATAKEY_ITEM_INFO + "Free" + DataKey.TAG_INVENTION));
	}

	[Fact]
	public void NewRecipesShowOneAfterTheOtherWithoutTheTutorialAgainAndKnownItemsRevealNothing()
	{
		Give(Assets.Stone, Assets.Branch);
		CloseFoundWindows();
		// A vine completes three recipes at once, shown one by one with time paused until the last
		// closes, and the tutorial does not return.
		Give(Assets.Vine);
		Assert.Equal("木钓竿", TextOf("RecipeItemName"));
		Game.Click("RecipeCloseButton");
		Game.Wait(0.1f);
		Assert.Equal("小型陷阱", TextOf("RecipeItemName"));
		Game.Click("RecipeCloseButton");
		Game.Wait(0.1f);
		Assert.Equal("绳子", TextOf("RecipeItemName"));
		Assert.True(Paused);
		Game.Click("RecipeCloseButton");
		Game.Wait(0.1f);
		Assert.False(Shows("RecipeWindow") || Shows("InventTutorial") || Paused);
		// A second branch, an item already held once, reveals nothing.
		Give(Assets.Branch);
		Assert.False(Shows("RecipeWindow"));
	}

	[Fact]
	public void CraftListsKnownRecipesShowsTheSelectedOneAndMakesIt()
	{
		// A wide, short image: its longer side is fitted to 90% of the 200 wide frame.
		Build.Set(Assets.Item(Assets.StoneAxe), "_image", Build.Sprite("stone_axe_wide", 300, 40));
		Give(Assets.Stone, Assets.Branch, Assets.Vine, Assets.Branch);
		CloseFoundWindows();
		OpenCraft();
		Assert.Equal(new[] { "石斧", "木钓竿", "小型陷阱", "绳子" }, Listed());
		Assert.Equal("石斧", TextOf("CraftRecipeTitle0"));
		// 180 is 0.9 × 200, compared to two decimal places.
		Assert.Equal(180f, Game.Find("CraftRecipeImage").GetComponent<RectTransform>().sizeDelta.x, 2);
		Assert.Equal("・石头 × 1", TextOf("CraftMaterialText0"));
		Assert.Equal("・树枝 × 1", TextOf("CraftMaterialText1"));
		// The stone axe has no heal value and needs no fire, so both markers are hidden.
		Assert.False(Shows("CraftRecipeHeal") || Shows("CraftBonfireImage"));
		Craft();
		// The new axe is in the bag's last slot, and its durability is drawn between 6 and 10.
		var axe = Bag.searchBag(Bag.getBagCount() - 1);
		Assert.Equal(Assets.StoneAxe, axe.ItemIndex);
		Assert.InRange(axe.Durable, 6, 10);
		Assert.Equal(0, Bag.getItemNumInBag(Assets.Stone));
		// One stone and one of the two branches are used.
		Assert.Equal(1, Bag.getItemNumInBag(Assets.Branch));
		// The list comes back with the last chosen recipe, now short of a stone.
		Assert.Equal("石斧", TextOf("CraftRecipeTitle0"));
		Assert.False(Game.Find("CraftMakeButton").GetComponent<Button>().interactable);
	}

	[Fact]
	public void MakeableRecipesComeFirstAndAShortRecipeCannotBeMade()
	{
		Give(Assets.Stone, Assets.Branch, Assets.Vine, Assets.Branch);
		CloseFoundWindows();
		// Without the stone the axe is short, so the rod moves to the top with the makeable
		// recipes first and the rest in their known order.
		Bag.removeItem(Assets.Stone);
		OpenCraft();
		Assert.Equal(new[] { "木钓竿", "石斧", "小型陷阱", "绳子" }, Listed());
		Assert.Equal("木钓竿", TextOf("CraftRecipeTitle0"));
		Assert.True(Game.Find("CraftMakeButton").GetComponent<Button>().interactable);
		Select("小型陷阱");
		var make = Game.Find("CraftMakeButton");
		Assert.False(make.GetComponent<Button>().interactable);
		// A short recipe shows its make button at half alpha with the bonfire marker, and its
		// missing material line in red.
		Assert.Equal(0.5f, make.GetComponent<CanvasGroup>().alpha);
		Assert.True(Shows("CraftBonfireImage"));
		Assert.Equal(Color.red, Game.Find("CraftMaterialText0").GetComponent<Text>().color);
		Assert.NotEqual(Color.red, Game.Find("CraftMaterialText1").GetComponent<Text>().color);
		// The click is expected to fail while the button is not interactable.
		Assert.False(Game.Click("CraftMakeButton"));
	}

	[Fact]
	public void ATapOnTheSecondRecipeEntrySelectsIt()
	{
		Give(Assets.Stone, Assets.Branch, Assets.Vine, Assets.Branch);
		CloseFoundWindows();
		OpenCraft();
		var second = Game.Find("CraftRecipeList").transform.Cast<Transform>().ElementAt(1);
		// The tap on the entry's world position checks that input reaches the toggle, not only
		// Press.
		Game.Tap(second.position.x, second.position.y);
		Assert.True(second.GetComponent<Toggle>().isOn);
		Assert.Equal("木钓竿", TextOf("CraftRecipeTitle0"));
	}

	[Fact]
	public void MaterialsComeFromTheBagThenTheBoxAndTheProductGoesToTheBoxWhenTheBagIsFull()
	{
		Give(Assets.Branch, Assets.Vine);
		CloseFoundWindows();
		Box.addItem(Assets.Branch);
		// Branch, vine and 14 berries make 16 bag slots; the rod then uses both branches, one from
		// the box, and the vine, and lands in the freed bag slot.
		for (int i = 0; i < 14; i++) { Bag.addItem(Assets.Berry); }
		Game.Wait(0.2f);
		OpenCraft();
		Assert.Equal("木钓竿", TextOf("CraftRecipeTitle0"));
		Craft();
		Assert.Equal(0, Bag.getItemNumInBag(Assets.Branch) + Bag.getItemNumInBag(Assets.Vine) + Box.getBoxCount());
		Assert.Equal(1, Bag.getItemNumInBag(Assets.WoodRod));

		// One more berry fills the bag to 16 with the materials only in the box, so the second rod
		// is expected in the box.
		Bag.addItem(Assets.Berry);
		foreach (var i in new[] { Assets.Branch, Assets.Branch, Assets.Vine }) { Box.addItem(i); }
		Assert.True(Bag.isFull());
		Game.Click("CraftCloseButton");
		OpenCraft();
		Craft();
		Assert.Equal(1, Bag.getItemNumInBag(Assets.WoodRod));
		Assert.Equal(1, Box.getBoxCount());
		Assert.Equal(Assets.WoodRod, Box.searchBox(0).ItemIndex);
	}
}
