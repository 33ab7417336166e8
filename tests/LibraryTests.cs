// The item library, the third tab of the item box window.
using System.Linq;
using Host;
using UnityEngine.UI;
using Xunit;

public class LibraryTests : BoxTest
{
	/// <summary>
	/// Looks up library slot n through Slot and counts it as pressable only while its Button
	/// reports interactable; the tests use this to tell obtained items from unobtained ones.
	/// </summary>
	static bool Pressable(int n) { return Slot("LibrarySlot", n).GetComponent<Button>().IsInteractable(); }

	[Fact]
	public void TheLibraryListsEveryItemByPagesAndOpensOnlyObtainedOnes()
	{
		OpenBox(new[] { Assets.Stone });
		Assert.True(Game.Click("LibraryTab"));
		Assert.False(Shows("SortButton") || Shows("LevelUpButton") || Shows("BagPanel"));
		// Sixteen slots on the first page together with the "1/2" label mean the library holds
		// more than 16 items and at most 32.
		Assert.Equal(16, Game.Active().Count(o => o.name == "LibrarySlot(Clone)"));
		Assert.Equal("1/2", Game.Find("LibraryPageText").GetComponent<Text>().text);
		Assert.Equal("item1", SlotImage("LibrarySlot", 1));
		// Only the stone is in the box, so slot 0 shows the question image, is not interactable
		// and ignores a click, while slot 1 shows the stone's sprite.
		Assert.Equal("question", SlotImage("LibrarySlot", 0));
		Assert.False(Pressable(0));
		Assert.False(Game.Click("LibrarySlot(Clone)#0"));
		Assert.False(Shows("LibraryInfoWindow"));

		Assert.True(Game.Click("LibrarySlot(Clone)#1"));
		Assert.Equal("石头", Game.Find("LibraryInfoWindowItemName").GetComponent<Text>().text);
		Assert.Equal("item1", Game.Find("LibraryInfoWindowItemImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TheLastPageHoldsTheRestAndShowsItsObtainedItems()
	{
		OpenBox(new[] { Assets.GrilledFish });
		Game.Click("LibraryTab");
		Assert.True(Game.Click("LibraryNextButton"));
		Assert.Equal("2/2", Game.Find("LibraryPageText").GetComponent<Text>().text);
		// The second page holds every item after the first 16, so a slot's index on this page is
		// the item index minus 16.
		Assert.Equal(Assets.Items.getItemCount() - 16, Game.Active().Count(o => o.name == "LibrarySlot(Clone)"));
		Assert.True(Pressable(Assets.GrilledFish - 16));
		// The grilled fish is the only item in the box, so exactly one of the first 13 slots on
		// this page is pressable.
		Assert.Equal(1, Enumerable.Range(0, 13).Count(Pressable));
		Game.Click("LibrarySlot(Clone)#" + (Assets.GrilledFish - 16));
		Assert.Equal("烤鱼", Game.Find("LibraryInfoWindowItemName").GetComponent<Text>().text);
	}
}
