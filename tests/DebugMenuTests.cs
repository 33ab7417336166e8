// The debug menu.
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the debug menu: its list of every item and giving one to the bag, toggles that flip saved
/// event flags, the scene move, and the delete button that empties the save folder. Entry finds a
/// listed item's toggle by its shown name among the active clones.
/// </summary>
public class DebugMenuTests : GameTest
{
	static Toggle Entry(string itemName)
	{
		return Game.Active().Where(o => o.name == "DebugItem(Clone)")
			.First(o => o.transform.Find("ItemNameText").GetComponent<Text>().text == itemName).GetComponent<Toggle>();
	}

	[Fact]
	public void ListedItemsGoIntoTheBagWithDurabilityInRange()
	{
		StartSurvival();
		Game.Click("DebugMenuButton");
		// One entry per item in the item data, and the same count after closing and reopening, so
		// reopening adds no duplicates.
		Assert.Equal(Assets.Items.getItemCount(), Game.Active().Count(o => o.name == "DebugItem(Clone)"));
		var entry = Entry("石斧").transform.position;
		Game.Tap(entry.x, entry.y);
		Assert.Equal("石斧", Game.Find("DebugItemName").GetComponent<Text>().text);
		Game.Click("DebugGetButton");
		var bag = AllDataAccessor.Instance.getBagHandler();
		Assert.Equal(1, bag.getItemNumInBag(Assets.StoneAxe));
		var durable = bag.searchBag(0).Durable;
		Assert.InRange(durable, 6, 10);

		// Fifteen stones after the axe fill the bag's 16 slots, so the next give opens the full
		// window and adds nothing.
		for (int i = 1; i < 16; i++) { bag.addItem(Assets.Stone); }
		Game.Click("DebugGetButton");
		Assert.True(Shows("BagFullWindow"));
		Assert.Equal(16, bag.getBagCount());

		Game.Click("DebugCloseButton");
		Game.Click("DebugMenuButton");
		Assert.Equal(Assets.Items.getItemCount(), Game.Active().Count(o => o.name == "DebugItem(Clone)"));
	}

	[Fact]
	public void TogglesShowAndFlipTheSavedFlags()
	{
		StartSurvival();
		Game.Click("DebugMenuButton");
		var bridge = Game.Find("DebugBridgeRepairToggle");
		Assert.Equal("OFF", bridge.transform.Find("Text").GetComponent<Text>().text);
		Game.Click("DebugBridgeRepairToggle");
		Assert.True(ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BRIDGE_REPAIR));
		Assert.Equal("ON", bridge.transform.Find("Text").GetComponent<Text>().text);
		Game.Click("DebugItemFullCreateToggle");
		Assert.True(ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_DEBUG_ITEM_FULL_CREATE));
		Game.Click("DebugBridgeRepairToggle");
		Assert.False(ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BRIDGE_REPAIR));
	}

	[Fact]
	public void SceneMoveJumpsToItsPlaceAndDeleteEmptiesTheSaveFolder()
	{
		StartSurvival();
		Game.Click("DebugMenuButton");
		Game.Click("DebugMoveButton");
		WaitUntil(() => Game.SceneName == "WaterfallScene" && !FadeManager.Instance.isFading);
		// The move button is expected to land at the waterfall with the player at (3, 2, 0).
		Assert.Equal(new Vector3(3, 2, 0), Game.Find("Player").transform.position);

		// The button is pressed directly, and afterwards no .es2 file remains and the version key
		// is gone from PlayerPrefs.
		Game.Find("DebugDeleteButton").GetComponent<Button>().Press();
		Assert.Empty(Directory.GetFiles(SaveDir, "*.es2"));
		Assert.False(PlayerPrefs.HasKey(DataKey.DATAKEY_INT_GAME_VERSION));
	}
}
