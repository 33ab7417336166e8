// Warp gates: a gate alone has nowhere to go; an ad opens a closed gate (saved, ivy cut,
// animated); the warp window lists only the other open gates and takes the player there; closing
// it ends the event; a closed or failed ad leaves the gate shut; free mode opens every gate.
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WarpTests : GameTest
{
	static string Gate(StaticTextKey.PLACE_KEY place, string mode = "Survival")
	{
		return DataKey.DATAKEY_EVENT_INFO + mode + DataKey.TAG_EVENT_WARP + place;
	}

	static Vector3 Arrival(string scene) { return Warp.Arrival(Array.Find(Warp.Gates, g => g.scene == scene).at); }

	/// <summary>Starts the mode (from a fresh title) with the player standing at the place's gate.</summary>
	void StartAtGate(string scene, bool free = false)
	{
		ES2.Save(Arrival(scene), DataKey.DATAKEY_PLAYER_INFO + (free ? "Free" : "Survival") + DataKey.TAG_PLAYER_POSITION);
		StartAt(scene, free);
		Game.Wait(0.5f);
	}

	static string Said() { return Game.Find("MessageText").GetComponent<Text>().text; }
	static void Next() { Game.Tap(960, 540); }

	/// <summary>The place buttons the warp window shows.</summary>
	static string[] WarpButtons()
	{
		return Game.Active().Where(o => o.GetComponent<PlaceText>() != null).Select(o => o.transform.parent.name).ToArray();
	}

	[Fact]
	public void AnAdOpensASecondGateAndTheWindowWarpsToIt()
	{
		StartAtGate("GrasslandScene");
		Game.Click("EventButton");
		Assert.Equal("没有其他开启的传送门，\n哪里也去不了。", Said());
		Next();
		Assert.False(Shows("WarpWindow"));
		Assert.False(Shows("WarpAnimation"));

		StartAtGate("WaterfallScene");
		Assert.True(Shows("WarpGateIvy"));
		Game.Click("EventButton");
		Assert.Equal("一座古老的传送门。\n被藤蔓缠住了，无法使用。", Said());
		Next();
		Game.Click("MovieAdButton");
		WaitUntil(() => Shows("MessageWindow"), 2);
		Assert.Equal("传送门开启了！", Said());
		Assert.True(ES2.Load<bool>(Gate(StaticTextKey.PLACE_KEY.WATERFALL)));
		Assert.False(Shows("WarpGateIvy"));
		Assert.Equal("WarpAnimation", Game.Find("WarpAnimation").GetComponent<Animator>().currentClip);
		Assert.True(Shows("WarpBaseAnimation"));
		Next();

		Game.Click("EventButton");
		Assert.Equal(new[] { "WarpGrasslandButton" }, WarpButtons());
		Game.Click("WarpGrasslandButton");
		WaitUntil(() => Game.SceneName == "GrasslandScene" && !FadeManager.Instance.isFading, 5);
		Assert.Equal(Arrival("GrasslandScene"), Game.Find("Player").transform.position);
		Assert.True(Shows("WarpAnimation"));
		Assert.False(AllDataAccessor.Instance.getDayTimer().Pause);

		// Closing the window ends the event (time runs again) and the gate can be used again.
		Game.Click("EventButton");
		Game.Wait(0.5f);
		Assert.Equal(new[] { "WarpWaterfallButton" }, WarpButtons());
		Assert.True(AllDataAccessor.Instance.getDayTimer().Pause);
		Game.Click("WarpCloseButton");
		Game.Frames(3);
		Assert.False(Shows("WarpWindow"));
		Assert.Null(Game.Find("EventAreaKeeper").GetComponent<EventAreaKeeper>().NowEvent);
		Assert.False(AllDataAccessor.Instance.getDayTimer().Pause);
		Game.Click("EventButton");
		Game.Wait(0.5f);
		Assert.True(Shows("WarpWindow"));
	}

	/// <summary>Closing the ad window, or an ad that reports failedAdvertise, leaves the gate shut.
	/// The stand-in answers successAdvertise at once, so the ad service's failed answer is sent
	/// while the gate waits for it.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AGateStaysClosedWithoutAWatchedAd(bool adFails)
	{
		StartAtGate("SeaScene");
		Game.Click("EventButton");
		Next();
		if (adFails)
		{
			Game.Click("MovieAdButton");
			var gate = Game.Find("Warp");
			for (int i = 0; i < 30 && !Shows("MessageWindow"); i++) { gate.SendMessage("failedAdvertise"); Game.Frames(1); }
			Assert.Equal("广告没有看完，\n传送门没有开启。", Said());
			Next();
		}
		else
		{
			Game.Click("MovieAdCloseButton");
			Game.Frames(5);
		}
		Assert.False(Shows("MessageWindow") || Shows("MovieAdWindow"));
		Assert.Null(Game.Find("EventAreaKeeper").GetComponent<EventAreaKeeper>().NowEvent);
		Assert.False(ES2.Load<bool>(Gate(StaticTextKey.PLACE_KEY.SEA)));
		Assert.True(Shows("WarpGateIvy"));
		Assert.False(Shows("WarpAnimation"));
	}

	[Fact]
	public void FreeModeOpensEveryGateAndTheWindowListsAllButTheCurrentOne()
	{
		ES2.Save(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);
		StartAtGate("SeaScene", true);
		foreach (var g in Warp.Gates)
		{
			Assert.True(ES2.Load<bool>(Gate(g.key, "Free")), g.scene);
			Assert.False(ES2.Exists(Gate(g.key)), g.scene);
		}
		Assert.False(Shows("WarpGateIvy"));
		Assert.True(Shows("WarpAnimation"));

		Game.Click("EventButton");
		Assert.Equal(new[] { "WarpGrasslandButton", "WarpGroveButton", "WarpJungleButton", "WarpForestButton", "WarpHillButton", "WarpWaterfallButton" },
			WarpButtons());
		Game.Click("WarpJungleButton");
		WaitUntil(() => Game.SceneName == "JungleScene" && !FadeManager.Instance.isFading, 5);
		Assert.Equal(Arrival("JungleScene"), Game.Find("Player").transform.position);
	}
}
