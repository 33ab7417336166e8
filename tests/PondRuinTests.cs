// The pond (disk and rod throws) and the two ruin doors, run as a player would, and
// the rules they rest on: what can be thrown, a wrong item lost, disks picked up once and saved,
// the puzzle's flips and reset, saved flags and free mode opening them.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a scene at a position with the given bag items through StartIn, drives the UI
/// by clicks and taps as a player would, then checks the message text, bag counts and the flags ES2
/// saved under the event prefix.
/// </summary>
public class PondRuinTests : GameTest
{
	/// <summary>
	/// Every event flag is saved under this prefix followed by its tag.
	/// </summary>
	static readonly string Ev = DataKey.DATAKEY_EVENT_INFO;

	/// <summary>
	/// Taps the point 960,540 to advance the message window, then waits 0.3 seconds so the next
	/// line or window is in place before the caller checks it.
	/// </summary>
	static void Next() { Game.Tap(960, 540); Game.Wait(0.3f); }

	/// <summary>Opens the pond event and throws the bag's n-th item.</summary>
	static void Throw(int slot, string ok)
	{
		Assert.True(Game.Click("EventButton"));
		Next();
		Assert.True(Game.Click("YesButton"));
		Game.Wait(0.3f);
		// One throw button is cloned for each bag entry, so "#slot" picks the entry at that bag
		// index.
		Assert.True(Game.Click("ThrowButton(Clone)#" + slot));
		Assert.True(Game.Click(ok));
		// The guard is up as soon as the throw is confirmed. It must be gone again once the result
		// message shows, or input would stay blocked.
		Assert.True(Shows("EventGuard"));
		// The throw and its result may take up to 8 seconds before the message appears.
		WaitUntil(() => Shows("MessageWindow"), 8);
		Assert.False(Shows("EventGuard"));
	}

	[Fact]
	public void ALightDiskBringsTwoDisksOutAndThenTheRodEvent()
	{
		StartIn("PondScene", 0, -0.5f, Assets.LightDisk);
		Throw(0, "DiskOKButton");
		Assert.Equal("两个圆盘从池塘里飞了出来！", Said());
		Assert.Equal(0, InBag(Assets.LightDisk));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_INTO_POND_DISK));
		// The come-out list has one entry per disk. Both disks out and the third entry false is
		// saved as true, true, false.
		Assert.Equal(new[] { true, true, false }, ES2.LoadList<bool>(Ev + DataKey.TAG_EVENT_COME_OUT_DISK));
		Game.Wait(1);
		var disks = Game.Active().Where(o => o.name == "LakeDisk(Clone)").Select(o => o.transform.localPosition).ToList();
		// The disks are read in scene order, which puts the right disk before the left one.
		Assert.Equal(new[] { PondRuins.RightDisk, PondRuins.LeftDisk }, disks);
		Next();
		Assert.False(Shows("IntoPondDisk"));
		// Once the disk event is done its area is gone. The rod event must appear in its place,
		// with an enabled event button, within a second.
		WaitUntil(() => Shows("IntoPondRod") && Game.Find("EventButton").GetComponent<Button>().enabled, 1);
	}

	[Fact]
	public void OnlyTheLightDiskAndUnimportantItemsGoAndAWrongOneIsLost()
	{
		StartIn("PondScene", 0, -0.5f, Assets.Berry, Assets.LightDisk, Assets.RuinDisk, Assets.Water);
		Assert.True(Game.Click("EventButton"));
		Next();
		Assert.True(Game.Click("YesButton"));
		Game.Wait(0.3f);
		// Reads the first four throw buttons in bag order (berry, light disk, ruin disk, water)
		// and records whether each can be pressed.
		var usable = Enumerable.Range(0, 4).Select(i => Game.Active().Where(o => o.name == "ThrowButton(Clone)").ElementAt(i).GetComponent<Button>().interactable);
		Assert.Equal(new[] { true, true, false, false }, usable);
		// Closing the throw list ends the event with no message and no guard left up.
		Assert.True(Game.Click("ThrowCloseButton"));
		Game.Wait(0.5f);
		Assert.False(Shows("MessageWindow") || Shows("EventGuard"));

		// Slot 0 is the berry. It is not the light disk, so it sinks and is removed from the bag.
		Throw(0, "DiskOKButton");
		Assert.Equal("扔进去的东西沉下去了……\n什么都没有发生。", Said());
		Assert.Equal(0, InBag(Assets.Berry));
		// A wrong item leaves the disk flag unset, so the disk event stays and no disk appears.
		Assert.False(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_INTO_POND_DISK));
		Next();
		Assert.True(Shows("IntoPondDisk"));
		Assert.False(Shows("LakeDisk(Clone)"));
	}

	[Fact]
	public void TheBambooRodBringsTheLegendRodAndAnotherItemIsLost()
	{
		// With the disk flag saved, the pond starts with the rod event in place of the disk event.
		ES2.Save(true, Ev + DataKey.TAG_EVENT_INTO_POND_DISK);
		StartIn("PondScene", 0, -3, Assets.Berry, Assets.BambooRod);
		Assert.False(Shows("IntoPondDisk"));
		// Walks the player to the rod event area before the first throw.
		TapAt(new Vector3(0, -1.1f, 0), 2);
		Throw(0, "RodOKButton");
		Assert.Equal("扔进去的东西沉下去了……\n什么都没有发生。", Said());
		Assert.Equal(0, InBag(Assets.Berry));
		Next();

		// With the berry gone, the bamboo rod has moved up to slot 0.
		Throw(0, "RodOKButton");
		Assert.Equal("传说中的钓竿从池塘里飞了出来！", Said());
		Game.Wait(1);
		Assert.Equal(0, InBag(Assets.BambooRod));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_INTO_POND_ROD) && ES2.Load<bool>(Ev + DataKey.TAG_EVENT_COME_OUT_ROD));
		Next();
		Assert.False(Shows("IntoPondRod"));
		var rod = Game.Find("LakeRod(Clone)");
		Assert.Equal(PondRuins.Rod, rod.transform.localPosition);
		// Picking the rod up puts the legend rod in the bag and clears the come-out flag, so the
		// rod is not placed again.
		TapAt(rod.transform.position, 3);
		Assert.Equal(1, InBag(Assets.LegendRod));
		Assert.False(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_COME_OUT_ROD));
	}

	[Fact]
	public void ADiskIsPickedUpOnceAndItsFlagSaved()
	{
		ES2.Save(true, Ev + DataKey.TAG_EVENT_INTO_POND_DISK);
		// Both disks out: the first two entries true.
		ES2.Save(new System.Collections.Generic.List<bool> { true, true, false }, Ev + DataKey.TAG_EVENT_COME_OUT_DISK);
		StartIn("PondScene", 4.5f, -3);
		// The disk found first is the one saved at index 0. Picking it up clears only that entry,
		// leaving false, true, false.
		TapAt(Game.Find("LakeDisk(Clone)").transform.position, 3);
		Assert.Equal(1, InBag(Assets.RuinDisk));
		Assert.Equal(new[] { false, true, false }, ES2.LoadList<bool>(Ev + DataKey.TAG_EVENT_COME_OUT_DISK));

		// Quitting and booting from the same save directory makes the scene rebuild from the saved
		// list, which now places only the left disk.
		Game.Quit();
		Game.Boot(SaveDir);
		StartSurvival("PondScene");
		var left = Assert.Single(Game.Active(), o => o.name == "LakeDisk(Clone)");
		Assert.Equal(PondRuins.LeftDisk, left.transform.localPosition);
	}

	/// <summary>Opening the debug menu saves its toggles' flags again; the disk flags stay a list the pond can read.</summary>
	[Fact]
	public void TheDebugMenuLeavesADonePondReadable()
	{
		ES2.Save(true, Ev + DataKey.TAG_EVENT_INTO_POND_DISK);
		StartIn("PondScene", 0, -3);
		// Opening and closing the debug menu saves its toggles' flags again. The reload below
		// checks that the pond can still read the disk flags afterwards.
		Assert.True(Game.Click("DebugMenuButton"));
		Assert.True(Game.Click("DebugCloseButton"));
		Game.Quit();
		Game.Boot(SaveDir);
		StartSurvival("PondScene");
		// After the reload the pond is still past the disk event and shows the rod event.
		Assert.False(Shows("IntoPondDisk"));
		Assert.True(Shows("IntoPondRod"));
	}

	[Fact]
	public void TheRuinDiskOpensTheFirstDoorAfterTheMovie()
	{
		StartIn("Ruin1Scene", 0, 3);
		Assert.True(Game.Click("EventButton"));
		Assert.Equal("石门紧紧地关着。", Said());
		// Without the ruin disk the door only gives its lines. After two taps the window is closed
		// and nothing has changed.
		Next(); Next();
		Assert.False(Shows("MessageWindow"));

		// Adds the disk straight to the bag, without going through the scene's UI.
		AllDataAccessor.Instance.getBagHandler().addItem(Assets.RuinDisk);
		Assert.True(Game.Click("EventButton"));
		Next();
		Assert.True(Game.Click("MaterialYesButton"));
		// Confirming the material plays the door movie first. The message follows it within 6
		// seconds, with the disk spent and the door flag saved.
		Assert.True(Shows("Ruin1DoorMovieTexture"));
		WaitUntil(() => Shows("MessageWindow"), 6);
		Assert.Equal(0, InBag(Assets.RuinDisk));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_RUIN1_DOOR));
		Assert.Equal("ruin1_gate_open", Game.Find("Ruin1Gate").GetComponent<SpriteRenderer>().sprite.name);
		Next();
		Assert.False(Shows("Ruin1Door"));
		// The open gate keeps its sprite but loses its collider, and the way to the second ruin
		// appears.
		Assert.False(Game.Find("Ruin1Gate").GetComponent<BoxCollider2D>().enabled);
		Assert.True(Shows("ToRuin2"));
	}

	/// <summary>
	/// Returns, as strings in ascending order, the indexes 0 to 15 of the lights whose sprite is
	/// the ok one. The lights form a grid four wide.
	/// </summary>
	static string[] Lit() { return Enumerable.Range(0, 16).Where(i => Game.Find("Ruin2DoorLight" + i).GetComponent<Image>().sprite.name == "ruin2_button_ok").Select(i => i.ToString()).ToArray(); }

	[Fact]
	public void ThePuzzleFlipsNeighboursResetsWhenClosedAndOpensTheSecondDoorWhenAllGreen()
	{
		StartIn("Ruin2Scene", 0, 3);
		Assert.True(Game.Click("EventButton"));
		Next();
		// Button 5 flips itself and its four neighbours in the four-wide grid: 1 above, 4 left, 6
		// right and 9 below.
		Assert.True(Game.Click("Ruin2DoorButton5"));
		Assert.Equal(new[] { "1", "4", "5", "6", "9" }, Lit());
		// Corner 0 has only two neighbours. Flipping 0, 1 and 4 turns 1 and 4 off and 0 on, so 0,
		// 5, 6 and 9 are left.
		Assert.True(Game.Click("Ruin2DoorButton0"));
		Assert.Equal(new[] { "0", "5", "6", "9" }, Lit());
		// Closing the puzzle puts its lights out. The next open starts with none lit.
		Assert.True(Game.Click("Ruin2PuzzleCloseButton"));
		Game.Wait(0.3f);
		Assert.Equal("石板的光熄灭了……", Said());
		Assert.True(Shows("Ruin2Gate"));
		Next();

		Assert.True(Game.Click("EventButton"));
		Next();
		Assert.Empty(Lit());
		// Starting from none lit, the crosses of 1, 7, 8 and 14 cover all 16 lights exactly once.
		// Every light turns green, and the window closes without a further click.
		foreach (var i in new[] { 1, 7, 8, 14 }) { Assert.True(Game.Click("Ruin2DoorButton" + i)); }
		Assert.False(Shows("Ruin2PuzzleWindow"));
		Game.Wait(0.3f);
		Assert.Equal("ruin2_gate_clear", Game.Find("Ruin2Gate").GetComponent<SpriteRenderer>().sprite.name);
		Next();
		// After the clear sprite, the guard holds input while the door opens, until the closing
		// message shows within 3 seconds.
		Assert.True(Shows("EventGuard"));
		WaitUntil(() => Shows("MessageWindow"), 3);
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_RUIN2_DOOR));
		Next();
		Assert.False(Shows("Ruin2Gate") || Shows("Ruin2Door"));
		Assert.True(Shows("ToRuin3"));
	}

	/// <summary>Done events (their flags saved) and free mode load with the pond quiet and the doors open.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SavedFlagsAndFreeModeOpenThePondAndTheDoors(bool free)
	{
		// Without free mode the four flags are saved true. In free mode they are saved false, so
		// in that case free mode alone has to open everything.
		foreach (var tag in new[] { DataKey.TAG_EVENT_INTO_POND_DISK, DataKey.TAG_EVENT_INTO_POND_ROD, DataKey.TAG_EVENT_RUIN1_DOOR, DataKey.TAG_EVENT_RUIN2_DOOR })
		{
			ES2.Save(!free, Ev + tag);
		}
		// Free mode is saved as open so that StartAt can enter it.
		ES2.Save(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);
		foreach (var scene in new[] { "PondScene", "Ruin1Scene", "Ruin2Scene" })
		{
			StartAt(scene, free);
			Assert.False(Shows("IntoPondDisk") || Shows("IntoPondRod") || Shows("Ruin1Door") || Shows("Ruin2Door") || Shows("Ruin2Gate"), scene);
			// The pond has no way on to check. Each ruin must show the way to the next one.
			Assert.True(scene == "PondScene" || Shows(scene == "Ruin1Scene" ? "ToRuin2" : "ToRuin3"), scene);
		}
	}
}
