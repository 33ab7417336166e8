// Traps at the grassland's two trap spots.
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test stands on one of the grassland's trap spots, sets or checks a trap through the event,
/// and reads the per-scene lists saved for the current mode.
/// </summary>
public class TrapTests : GameTest
{
	/// <summary>
	/// AtSpot calls Random.InitState with one of these just before the event opens, so the trap's
	/// rolls follow it.
	/// </summary>
	const int Catch = 9, Miss = 498;   // seeds: the first rolls all under 0.5, or all over 0.85

	ItemBagDataHandler Bag { get { return AllDataAccessor.Instance.getBagHandler(); } }

	/// <summary>Enters the grassland standing on a spot (survival starts there the first time) and opens its event.</summary>
	static void AtSpot(int spot, bool start = false, int? seed = null)
	{
		// The player is placed 0.5 above the chosen spot.
		var p = Traps.Spots[spot];
		ES2.Save(new Vector3(p.x, p.y + 0.5f, 0), Player(DataKey.TAG_PLAYER_POSITION));
		// On the first visit survival starts in the grassland. Later visits reload it through
		// FadeManager with 0.2 second fades, waiting for the fade peak and then its end.
		if (start) { ES2.Save("GrasslandScene", Player(DataKey.TAG_PLAYER_SCENE)); StartSurvival("GrasslandScene"); }
		else
		{
			FadeManager.Instance.LoadLevel("GrasslandScene", 0.2f, 0.2f);
			WaitUntil(() => FadeManager.Instance.isFadeMax);
			WaitUntil(() => !FadeManager.Instance.isFading);
		}
		WaitUntil(() => Game.Find("EventButton").GetComponent<Button>().enabled);
		// The seed is set after loading and right before the click, so loading cannot use up the
		// rolls meant for the event.
		if (seed.HasValue) { Random.InitState(seed.Value); }
		Assert.True(Game.Click("EventButton"));
		Game.Wait(0.5f);
	}

	static string Message() { return Shows("MessageWindow") ? Game.Find("MessageText").GetComponent<Text>().text : null; }
	/// <summary>
	/// Advances the message at 960,486, then waits half a second.
	/// </summary>
	static void Next() { Game.Tap(960, 486); Game.Wait(0.5f); }
	static void NextDays(int n) { for (int i = 0; i < n; i++) { AllDataAccessor.Instance.getDayTimer().gotoNextDay(); } }
	/// <summary>
	/// Reads the grassland's list for the tag, keyed by the mode's game key, the tag and the scene
	/// name, with one entry per spot.
	/// </summary>
	static int[] Saved(string tag) { return ES2.LoadList<int>(ModeKeyGame() + tag + "GrasslandScene").ToArray(); }
	static string ModeKeyGame() { var m = AllDataAccessor.Instance.getMode(); return m.addModeInfo(DataKey.DATAKEY_GAME_INFO, m.getMode()); }

	/// <summary>Sets the trap in the given bag slot at the open spot.</summary>
	static void SetTrap(int slot)
	{
		Next();
		Assert.True(Game.Click("TrapButton(Clone)#" + slot));
		Assert.True(Game.Click("TrapUseButton"));
		Game.Wait(0.5f);
	}

	[Fact]
	public void SmallTrapSetTodayIsNotReadyThenCatchesMeatTheNextDay()
	{
		// In this test, the small trap set today only says it is not ready when checked again the
		// same day. The next day, with the catch seed, it closes and gives rabbit meat.
		AtSpot(0, true);
		Bag.addItem(Assets.SmallTrap);
		SetTrap(0);
		Assert.Equal("设置了小型陷阱。\n明天再来看看吧。", Message());
		Assert.True(Shows("SmallTrapImage"));
		// The trap leaves the bag when set.
		Assert.Equal(0, Bag.getBagCount());
		Next();
		Assert.True(Game.Click("EventButton"));
		Game.Wait(0.5f);
		Assert.Equal("陷阱还没有动静。\n明天再来看看吧。", Message());
		Next();

		NextDays(1);
		AtSpot(0, seed: Catch);
		Assert.Equal("trap_small_close", Game.Find("SmallTrapImage").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("陷阱合上了！", Message());
		Next();
		// Two taps lead from the closed trap to the meat window.
		Next();
		Assert.Equal("兔肉", Game.Find("MeatNameText").GetComponent<Text>().text);
		Assert.True(Game.Click("TrapGetCloseButton"));
		Game.Wait(0.5f);
		Assert.Equal("放进背包了。", Message());
		Next();
		Assert.Equal(1, Bag.getItemNumInBag(Assets.Rabbit));
		Assert.False(Shows("SmallTrapImage"));
		// Once the meat is taken, both spots are saved as 0 and the trap image is gone.
		Assert.Equal(new[] { 0, 0 }, Saved(DataKey.TAG_EVENT_TRAP));
	}

	[Fact]
	public void ASpotMissingFromTheSavedListsGetsItsTrap()
	{
		// Only spot 0 has entries in the three lists. Setting a trap at spot 1 must still work and
		// grow the trap list to 0, 1.
		ES2.Save<int>(new System.Collections.Generic.List<int> { 0 }, ModeKeyGame() + DataKey.TAG_EVENT_TRAP + "GrasslandScene");
		ES2.Save<int>(new System.Collections.Generic.List<int> { -2 }, ModeKeyGame() + DataKey.TAG_EVENT_TRAP_CREATE + "GrasslandScene");
		ES2.Save<int>(new System.Collections.Generic.List<int> { -1 }, ModeKeyGame() + DataKey.TAG_EVENT_TRAP_MEAT + "GrasslandScene");
		AtSpot(1, true);
		Bag.addItem(Assets.SmallTrap);
		SetTrap(0);
		Assert.Equal("设置了小型陷阱。\n明天再来看看吧。", Message());
		Assert.Equal(new[] { 0, 1 }, Saved(DataKey.TAG_EVENT_TRAP));
	}

	[Fact]
	public void ClosingTheSelectWindowKeepsTheTrap()
	{
		AtSpot(0, true);
		Bag.addItem(Assets.Stone);
		Bag.addItem(Assets.BigTrap);
		Next();
		// The stone's button ignores the click. Backing out and closing then sets nothing, keeps
		// the big trap and leaves both spots at 0.
		Assert.False(Game.Click("TrapButton(Clone)#0"));   // a stone is not a trap
		Assert.True(Game.Click("TrapButton(Clone)#1"));
		Assert.True(Game.Click("TrapBackButton"));
		Assert.True(Game.Click("TrapCloseButton"));
		Game.Wait(0.5f);
		Assert.Null(Message());
		Assert.Equal(1, Bag.getItemNumInBag(Assets.BigTrap));
		Assert.Equal(new[] { 0, 0 }, Saved(DataKey.TAG_EVENT_TRAP));
	}

	[Fact]
	public void SpotsKeepTheirOwnTrapsAndOneFoundTwoDaysLateHasCaughtNothing()
	{
		AtSpot(0, true);
		Bag.addItem(Assets.SmallTrap);
		Bag.addItem(Assets.BigTrap);
		SetTrap(0);
		Next();
		AtSpot(1);
		SetTrap(0);
		Assert.Equal("设置了大型陷阱。\n明天再来看看吧。", Message());
		Next();
		// Each spot keeps its own trap: spot 0 is saved as 1 for the small trap and spot 1 as 2
		// for the big one.
		Assert.Equal(new[] { 1, 2 }, Saved(DataKey.TAG_EVENT_TRAP));

		// Two days on, even with the catch seed, spot 0 closes with nothing inside and goes back
		// to 0. Spot 1 keeps 2.
		NextDays(2);
		AtSpot(0, seed: Catch);
		Assert.Equal("陷阱合上了……\n可是什么都没抓到。", Message());
		Next();
		Assert.Equal(0, Bag.getBagCount());
		Assert.Equal(new[] { 0, 2 }, Saved(DataKey.TAG_EVENT_TRAP));
	}

	[Fact]
	public void AFullBagKeepsTheRolledMeatForTheNextVisit()
	{
		AtSpot(0, true);
		Bag.addItem(Assets.SmallTrap);
		SetTrap(0);
		Next();
		for (int i = 0; i < 16; i++) { Bag.addItem(Assets.Stone); }
		NextDays(1);
		AtSpot(0, seed: Catch);
		Next();
		Assert.Equal("背包满了。\n整理一下背包再来吧。", Message());
		Next();
		// With one slot freed, the miss seed still gives rabbit meat, so the meat rolled on the
		// full-bag visit was kept and not rolled again.
		Bag.removeItem(Assets.Stone);
		AtSpot(0, seed: Miss);
		Next();
		Next();
		Assert.Equal("兔肉", Game.Find("MeatNameText").GetComponent<Text>().text);
	}
}
