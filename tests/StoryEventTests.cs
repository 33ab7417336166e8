// The story events run from their event areas as a player would, on both branches,
// and the rules they rest on (each saves its flag and stays done; free mode opens them).
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test runs one story event from its event area as a player would, on both branches, and
/// checks the scene objects, bag counts and event flags saved under the event prefix.
/// </summary>
public class StoryEventTests : GameTest
{
	static readonly string Ev = DataKey.DATAKEY_EVENT_INFO;

	/// <summary>
	/// Taps without waiting. Tests that need the next window wait for it themselves.
	/// </summary>
	static void Next() { Game.Tap(960, 540); }
	/// <summary>
	/// Gives the world position of a named object, used to check where the player or a moved object
	/// ended up.
	/// </summary>
	static Vector3 At(string name) { return Game.Find(name).transform.position; }

	[Fact]
	public void StartMessageShowsTheFourTutorialsOnceAtTheFirstArrival()
	{
		// With the start message not yet seen, survival opens with it.
		StartSurvival(startMessageSeen: false);
		WaitUntil(() => Shows("MessageWindow"), 2);
		Assert.Equal("……这里是哪里？", Said());
		// Three taps pass the opening lines. The tutorials then follow one after another.
		Next(); Next(); Next();
		// The four tutorials come in this order. Each must be closed before the next one shows
		// within a second.
		foreach (var image in new[] { "tutorial_search", "tutorial_hungry", "tutorial_question", "tutorial_sleep" })
		{
			WaitUntil(() => Shows("TutorialWindow"), 1);
			Assert.Equal(image, Game.Find("TutorialImage").GetComponent<Image>().sprite.name);
			Game.Click("TutorialCloseButton");
		}
		Game.Wait(0.5f);
		// Of the seven saved tutorial flags, the first five are true and the last two false after
		// the start message.
		Assert.Equal(new[] { true, true, true, true, true, false, false }, ES2.LoadList<bool>(Ev + DataKey.TAG_EVENT_TUTORIAL));
		Assert.False(Shows("StartMessage"));

		// Booting again with the saved flags starts without the message window.
		Game.Boot(SaveDir);
		StartSurvival();
		Game.Wait(1);
		Assert.False(Shows("MessageWindow"));
	}

	[Fact]
	public void BridgeNeedsThreeLogsThenAppearsAndLetsThePlayerCross()
	{
		// Two logs in the bag, one short of the three the bridge needs.
		StartIn("GrasslandScene", 8.6f, 0.5f, Assets.Log, Assets.Log);
		Game.Click("EventButton");
		Assert.Equal("河上的桥坏掉了。", Said());
		Next();
		Assert.Equal("要修桥需要3根原木。", Said());
		Next();
		// Tapping across the river at x 14 must leave the player left of x 10.
		TapAt(new Vector3(14, 0, 0), 3);
		Assert.True(At("Player").x < 10, "the river stops the player");

		// The third log makes the material window list three logs.
		PutInBag(Assets.Log);
		Game.Click("EventButton");
		Next();
		Assert.Equal("・原木×3", Said("MaterialText0"));
		Game.Click("MaterialYesButton");
		WaitUntil(() => Shows("MessageWindow"), 4);
		Assert.Equal(0, InBag(Assets.Log));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_BRIDGE_REPAIR));
		Assert.True(Game.Find("Bridge").GetComponent<SpriteRenderer>().enabled);
		Next();
		Assert.False(Shows("BridgeRepair"));
		// With the bridge in place the same tap must carry the player past x 11.
		TapAt(new Vector3(14, 0, 0), 4);
		Assert.True(At("Player").x > 11, "the bridge takes the player over");
	}

	[Fact]
	public void RockBreaksWithFiveGunpowderAfterTheMovie()
	{
		// Four gunpowder, one short of the five needed.
		StartIn("CaveScene", 0, 1.5f, Enumerable.Repeat(Assets.Gunpowder, 4).ToArray());
		Game.Click("EventButton");
		Next();
		Assert.Equal("要炸开岩石需要5个火药。", Said());
		Next();

		PutInBag(Assets.Gunpowder);
		Game.Click("EventButton");
		Next();
		Game.Click("MaterialYesButton");
		Assert.True(Shows("RockBreakMovieTexture"));
		// While the movie plays the rock is still drawn. After it the rock's collider is off and
		// the gunpowder is spent.
		Assert.True(Game.Find("CaveRock").GetComponent<SpriteRenderer>().enabled);
		WaitUntil(() => Shows("MessageWindow"), 6);
		Assert.False(Shows("RockBreakMovieTexture"));
		Assert.False(Game.Find("CaveRock").GetComponent<Collider2D>().enabled);
		Assert.Equal(0, InBag(Assets.Gunpowder));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROCK_BREAK));
	}

	[Fact]
	public void MonkeyEscapesWhenThePlayerCarriesTheRockAway()
	{
		StartIn("JungleScene", -14.7f, 8.94f);
		Game.Click("EventButton");
		Next();
		// Answering no closes the window and leaves the rescue flag unset.
		Game.Click("NoButton");
		Assert.False(Shows("SelectWindow"));
		Assert.False(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_MONKEY_RESCUE));

		Game.Click("EventButton");
		Next();
		Game.Click("YesButton");
		Assert.True(Shows("EventGuard"));
		WaitUntil(() => Shows("MessageWindow"), 10);
		Assert.False(Shows("Monkey"));
		Assert.False(Shows("EventGuard"));
		Assert.True(Shows("OffLimit"));
		// The rock is carried away to x between -15.2 and -15.0, and the monkey is gone.
		Assert.InRange(At("MonkeyRock").x, -15.2f, -15.0f);
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_MONKEY_RESCUE));
		Next();
		Assert.False(Shows("MonkeyRescue"));
	}

	[Fact]
	public void IvyComesAfterTheRescueAPauseWhileClimbingSavesItsFootAndTheTopLeadsToTheHill()
	{
		StartIn("JungleScene", 8, 1.5f);
		Game.Click("EventButton");
		Assert.Equal("树很高，爬不上去。", Said());
		Next();

		// The flag is saved directly, without reloading. The next click reads it and starts the
		// ivy.
		ES2.Save(true, Ev + DataKey.TAG_EVENT_MONKEY_RESCUE);
		Game.Click("EventButton");
		Assert.True(Shows("IvyMonkey"));
		// While waiting for the message, any ivy sprite shorter than 400 pixels is kept as a frame
		// of the growing vine.
		Sprite growing = null;
		WaitUntil(() =>
		{
			var s = Game.Find("Ivy")?.GetComponent<SpriteRenderer>().sprite;
			if (s != null && s.rect.height < 400) { growing = s; }
			return Shows("MessageWindow");
		}, 5);
		Assert.False(Shows("IvyMonkey"));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_IVY_CLIMB));
		WaitUntil(() => Game.Find("Ivy").GetComponent<SpriteRenderer>().sprite?.rect.height == 400, 3);
		// ReferenceEquals sees the stored reference, so a growing frame was caught. Unity's ==
		// then reports that object destroyed.
		Assert.False(ReferenceEquals(growing, null));
		Assert.True(growing == null, "the growing vine's earlier sprites are destroyed");
		Next();
		Game.Click("YesButton");
		// Pausing three seconds into the climb saves the player's position. The saved value is the
		// foot of the ivy, not the current height.
		Game.Wait(3);
		Game.Pause();
		Assert.Equal(new Vector3(8, 1.5f, 0), ES2.Load<Vector3>(Player(DataKey.TAG_PLAYER_POSITION)));
		Game.Resume();
		// One long frame near the top steps past the goal; the climb still ends there.
		WaitUntil(() => At("Player").y > 6.45f, 6);
		// Doubling the time scale for a single frame makes the step long enough to pass y 6.5. The
		// player must still stop exactly there.
		Time.timeScale = 2;
		Game.Frames(1);
		Time.timeScale = 1;
		WaitUntil(() => !Shows("EventGuard"), 6);
		Assert.Equal(new Vector3(8, 6.5f, 0), At("Player"));
		// Tapping above the top leaves for the hill, where the player arrives at (-12.5, 0).
		TapAt(new Vector3(8, 9.6f, 0));
		WaitUntil(() => Game.SceneName == "HillScene" && !FadeManager.Instance.isFading, 8);
		Assert.Equal(new Vector3(-12.5f, 0, 0), At("Player"));
	}

	[Fact]
	public void SpringFillsAnEmptyBottleOrSaysOneIsNeeded()
	{
		// Only a berry is in the bag, so the spring just gives its line and the window closes.
		StartIn("WaterfallScene", -6, -2, Assets.Berry);
		Game.Click("EventButton");
		Assert.Equal("清澈的泉水涌了出来。\n要是有空瓶就能装水了。", Said());
		Next();
		Assert.False(Shows("MessageWindow"));

		PutInBag(Assets.EmptyBottle);
		Game.Click("EventButton");
		Next();
		Game.Click("YesButton");
		WaitUntil(() => Shows("MessageWindow"), 1);
		Assert.Equal("装了一瓶水。", Said());
		Assert.Equal(0, InBag(Assets.EmptyBottle));
		Assert.Equal(1, InBag(Assets.Water));
	}

	[Fact]
	public void WaterfallCaveLeadsIntoTheCaveAndItsExitBack()
	{
		// The event at the waterfall moves to the cave, placing the player at (0, -5.5).
		StartIn("WaterfallScene", 0, 7.5f);
		Game.Click("EventButton");
		WaitUntil(() => Game.SceneName == "CaveScene" && !FadeManager.Instance.isFading, 5);
		Assert.Equal(new Vector3(0, -5.5f, 0), At("Player"));

		// The cave exit below the player leads back to the waterfall at (0, 5).
		TapAt(new Vector3(0, -8, 0), 3);
		WaitUntil(() => Game.SceneName == "WaterfallScene" && !FadeManager.Instance.isFading, 5);
		Assert.Equal(new Vector3(0, 5, 0), At("Player"));
	}

	/// <summary>Done events (their flags saved) and free mode load with every way open.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SavedFlagsAndFreeModeOpenTheEvents(bool free)
	{
		// Without free mode the four flags are saved true. In free mode they are saved false, so
		// in that case free mode alone has to open the ways.
		foreach (var tag in new[] { DataKey.TAG_EVENT_BRIDGE_REPAIR, DataKey.TAG_EVENT_ROCK_BREAK, DataKey.TAG_EVENT_MONKEY_RESCUE, DataKey.TAG_EVENT_IVY_CLIMB })
		{
			ES2.Save(!free, Ev + tag);
		}
		ES2.Save(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);
		foreach (var scene in new[] { "GrasslandScene", "CaveScene", "JungleScene" })
		{
			StartAt(scene, free);
			Assert.False(Shows("BridgeRepair") || Shows("RockBreak") || Shows("MonkeyRescue") || Shows("Monkey") || Shows("IvyRoll"));
			// Each scene shows its way open differently: the bridge sprite drawn, the cave rock no
			// longer drawn, or the ivy at its full 400 pixel height.
			var open = scene == "GrasslandScene" ? Game.Find("Bridge").GetComponent<SpriteRenderer>().enabled
				: scene == "CaveScene" ? !Game.Find("CaveRock").GetComponent<SpriteRenderer>().enabled
				: Game.Find("Ivy").GetComponent<SpriteRenderer>().sprite.rect.height == 400;
			Assert.True(open, scene);
		}
	}
}
