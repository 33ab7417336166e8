// Fishing at the sea's "Fishing" spot.
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks fishing at the sea spot: the rod and worm it needs, the rod selector, the bite roll and
/// the rod's durability. AtSpot saves SeaScene and a position half a unit above the spot, starts
/// survival, adds item and durability pairs and presses the event button. Cast answers yes, picks a
/// bag slot as the rod, seeds Unity's random state just before the rod is used so the roll is
/// fixed, then waits for the fishing button to appear and go.
/// </summary>
public class FishingTests : GameTest
{
	const int Bite = 9, NoBite = 498;   // seeds: the first rolls all under 0.5, or all over 0.85

	/// <summary>Starts survival at the fishing spot with the given items (item, durability pairs) in the bag.</summary>
	static ItemBagDataHandler AtSpot(params int[] items)
	{
		ES2.Save("SeaScene", Player(DataKey.TAG_PLAYER_SCENE));
		ES2.Save(new Vector3(Fishing.Spot.x, Fishing.Spot.y + 0.5f, 0), Player(DataKey.TAG_PLAYER_POSITION));
		StartSurvival("SeaScene");
		var bag = AllDataAccessor.Instance.getBagHandler();
		// Items come in pairs, and an odd last value is skipped because i + 1 must stay inside the
		// array.
		for (int i = 0; i + 1 < items.Length; i += 2) { bag.addItem(items[i], items[i + 1]); }
		WaitUntil(() => Game.Find("EventButton").GetComponent<Button>().enabled);
		Assert.True(Game.Click("EventButton"));
		Game.Wait(0.5f);
		return bag;
	}

	/// <summary>Says yes to fishing and picks the n-th bag slot in the rod selector.</summary>
	static void Cast(int slot, int seed)
	{
		Assert.True(Game.Click("MaterialYesButton"));
		Assert.True(Game.Click("RodButton(Clone)#" + slot));
		// Seeding after the selection clicks fixes the rolls made once the rod is used.
		Random.InitState(seed);
		Assert.True(Game.Click("RodUseButton"));
		WaitUntil(() => Shows("FishingButton"), 5);
		Assert.True(Shows("FishingRod") && Shows("FishingSplash"));
		WaitUntil(() => !Shows("FishingButton"), 2);
	}

	static string Message() { return Shows("MessageWindow") ? Game.Find("MessageText").GetComponent<Text>().text : null; }
	/// <summary>
	/// Taps a fixed screen point to move the message window on.
	/// </summary>
	static void Next() { Game.Tap(960, 486); Game.Wait(0.5f); }
	static int Count(ItemBagDataHandler bag, int item) { return bag.getItemNumInBag(item); }

	[Fact]
	public void CastWithRodAndWormUsesBothAndLandsTheFish()
	{
		var bag = AtSpot(Assets.Worm, 1, Assets.BambooRod, 5);
		Assert.Equal("・蚯蚓×1", Game.Find("MaterialText0").GetComponent<Text>().text);
		Cast(1, Bite);
		WaitUntil(() => Shows("FishingView"), 2);
		Assert.Equal("小鱼", Game.Find("FishNameText").GetComponent<Text>().text);
		Assert.Equal(0, Count(bag, Assets.Worm));
		Assert.Equal(1, Count(bag, Assets.SmallFish));
		// The bamboo rod goes from 5 to 4, and the worm is used up.
		Assert.Equal(4, bag.searchBag(0).Durable);
		Assert.True(Game.Click("FishingViewCloseButton"));
		Game.Wait(0.5f);
		Assert.Null(Message());
		Assert.False(Shows("FishingRod"));
	}

	[Fact]
	public void WithoutARodOrAWormTheSpotSaysWhatIsNeeded()
	{
		var bag = AtSpot(Assets.Worm, 1);
		Assert.Equal("钓鱼需要钓竿和蚯蚓。\n准备好了再来吧。", Message());
		Next();
		bag.removeItem(Assets.Worm);
		bag.addItem(Assets.WoodRod, 3);
		Assert.True(Game.Click("EventButton"));
		Game.Wait(0.5f);
		Assert.Equal("钓鱼需要钓竿和蚯蚓。\n准备好了再来吧。", Message());
	}

	[Fact]
	public void ClosingTheRodSelectorEndsTheEventWithNothingUsed()
	{
		var bag = AtSpot(Assets.Worm, 1, Assets.WoodRod, 3);
		Assert.True(Game.Click("MaterialYesButton"));
		// Slot 0 holds the worm, so picking it as a rod fails.
		Assert.False(Game.Click("RodButton(Clone)#0"));   // the worm is not a rod
		Assert.True(Game.Click("RodButton(Clone)#1"));
		Assert.True(Game.Click("RodBackButton"));
		Assert.True(Game.Click("RodCloseButton"));
		Game.Wait(4);
		Assert.False(Shows("FishingButton") || Shows("FishingView") || Shows("RodSelectWindow"));
		Assert.Null(Message());
		Assert.Equal(1, Count(bag, Assets.Worm));
		// Backing out keeps the worm and the rod's durability of 3.
		Assert.Equal(3, bag.searchBag(1).Durable);
	}

	[Fact]
	public void LegendaryRodAlwaysPullsTheScrewAndStays()
	{
		var bag = AtSpot(Assets.LegendRod, 99, Assets.Worm, 1);
		Cast(0, NoBite);
		WaitUntil(() => Shows("FishingView"), 2);
		Assert.Equal("螺丝", Game.Find("FishNameText").GetComponent<Text>().text);
		Assert.Equal(1, Count(bag, Assets.Screw));
		// Even with the no-bite seed, the legendary rod lands a screw and is not used up.
		Assert.Equal(1, Count(bag, Assets.LegendRod));
	}

	[Fact]
	public void RodAtDurabilityOneIsLostAndAnnouncedEvenWhenNothingBites()
	{
		var bag = AtSpot(Assets.WoodRod, 1, Assets.Worm, 1);
		Cast(0, NoBite);
		Game.Wait(0.5f);
		Assert.Equal("什么都没有上钩……", Message());
		Next();
		Assert.Equal("钓竿坏掉了……", Message());
		Next();
		Assert.Null(Message());
		// Two messages later, worm and rod are both gone and the bag is empty.
		Assert.Equal(0, bag.getBagCount());
	}
}
