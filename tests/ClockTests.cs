// Day clock and next day, hunger.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the survival day clock, hunger and the move to the next day. Each test seeds a Survival
/// save through ES2, starts from the title, then reads on-screen texts, images and saved values.
/// StartInGrassland writes the scene, hunger and fast-morning hour before the game starts, so the
/// start loads them. The small helpers read a displayed text, the live hunger percent and saved
/// game floats. The tests follow a day to its end window, hunger down to the collapse window, a
/// pause with a reboot, and an open window that freezes time.
/// </summary>
public class ClockTests : GameTest
{
	/// <summary>
	/// The mode name is joined straight onto the DataKey prefixes here, where GameTest.Player asks
	/// the mode object for the prefix instead.
	/// </summary>
	const string Survival = "Survival";

	/// <summary>A survival save that wakes in the grassland, then the start from the title.</summary>
	static void StartInGrassland(float hungry = 100f, int fastMorning = 10)
	{
		// Player keys are prefix + mode + tag, and all three saves must be written before
		// StartSurvival clicks the title button so the start reads them.
		string player = DataKey.DATAKEY_PLAYER_INFO + Survival;
		ES2.Save("GrasslandScene", player + DataKey.TAG_PLAYER_SCENE);
		ES2.Save(hungry, player + DataKey.TAG_PLAYER_HUNGRY);
		ES2.Save(fastMorning, player + DataKey.TAG_PLAYER_MORNING_FAST);
		// The wait ends only once GrasslandScene has loaded and finished fading, since the saved
		// scene is where survival resumes.
		StartSurvival("GrasslandScene");
	}

	/// <summary>
	/// Used only while the named object is expected on screen, since Game.Find returns null for an
	/// object that is not shown.
	/// </summary>
	static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }
	static float Hungry() { return AllDataAccessor.Instance.getHungry().getHungryPercent(); }
	/// <summary>
	/// Game-info floats such as the spent time use DATAKEY_GAME_INFO, not the player prefix used by
	/// the seeding saves.
	/// </summary>
	static float Saved(string tag) { return ES2.Load<float>(DataKey.DATAKEY_GAME_INFO + Survival + tag); }

	[Fact]
	public void ClockRunsInPlacesAndTheDayEndsAtTheBaseCamp()
	{
		StartInGrassland();
		// The clock starts at ten on day one, and StartsWith leaves the last minute digit free
		// because frames pass during loading.
		Assert.StartsWith("10:0", Text("TimeText"));
		Assert.Equal("第01天", Text("DayText"));
		// Ten seconds of play are expected to move the clock by about thirty minutes (10:0x to
		// 10:3x) and drop the gauge below 95%.
		Game.Wait(10);
		Assert.StartsWith("10:3", Text("TimeText"));
		Assert.True(Game.Find("TimeGauge").GetComponent<Image>().fillAmount < 0.95f);

		// WaitUntil allows 180 s, or 5400 frames at 30 per second, so the rest of the day from
		// about 10:30 must pass within that.
		WaitUntil(() => Shows("DayEndWindow"), 180);
		// One frame lets the window fill in its text before the comparison.
		Game.Frames(1);
		Assert.Equal(StaticTextManager.Instance.getText(StaticTextKey.TEXTKEY.DAY_END), Text("DayEndText"));
		Assert.True(Game.Click("DayEndCloseButton"));
		// The day card is read only after the base camp has loaded and its fade has ended.
		WaitUntil(() => Game.SceneName == "BaseCampScene" && !FadeManager.Instance.isFading);
		Assert.Equal("第2天", Text("DayCardText"));
		// The card shows day 2 while the saved spend-days count is 1, a count of days spent rather
		// than the day number.
		Assert.Equal(1, ES2.Load<int>(DataKey.DATAKEY_GAME_INFO + Survival + DataKey.TAG_SPEND_DAYS));

		// At the base camp, five seconds later hunger is unchanged and the clock still reads
		// 10:00, so both stand still there.
		float hungry = Hungry();
		Game.Wait(5);
		Assert.Equal(hungry, Hungry());
		Assert.Equal("10:00", Text("TimeText"));
		// DayText pads the day to two digits, unlike the day card's 第2天.
		Assert.Equal("第02天", Text("DayText"));
	}

	[Fact]
	public void HungerFallsShowsDangerIsEatenAndCollapsesIntoTheNextDay()
	{
		StartInGrassland(21f);
		Assert.Equal("hungry_meter", Game.Find("HungryMeter").GetComponent<Image>().sprite.name);
		Assert.False(Shows("HungryAlert"));
		Assert.False(Game.Find("HungryLabel").GetComponent<Image>().enabled);

		WaitUntil(() => Hungry() <= 20f, 5);
		Game.Frames(1);
		Assert.Equal("hungry_meter_danger", Game.Find("HungryMeter").GetComponent<Image>().sprite.name);
		Assert.True(Shows("HungryAlert"));
		Assert.True(Game.Find("HungryLabel").GetComponent<Image>().enabled);

		// What the bag's eat button does with a food's heal value.
		AllDataAccessor.Instance.getHungry().addHungry(5f, true);
		Game.Frames(1);
		Assert.Equal("hungry_meter", Game.Find("HungryMeter").GetComponent<Image>().sprite.name);
		Assert.False(Shows("HungryAlert"));
		Assert.InRange(ES2.Load<float>(Player(DataKey.TAG_PLAYER_HUNGRY)), 24.9f, 25f);

		WaitUntil(() => Shows("HungryDeadWindow"), 90);
		Assert.Equal(StaticTextManager.Instance.getText(StaticTextKey.TEXTKEY.HUNGRY_DEAD), Text("HungryDeadText"));
		Assert.True(Game.Click("HungryDeadCloseButton"));
		WaitUntil(() => Game.SceneName == "BaseCampScene" && !FadeManager.Instance.isFading);
		Assert.Equal(100f, Hungry());
		Assert.Equal(100f, ES2.Load<float>(Player(DataKey.TAG_PLAYER_HUNGRY)));
		Assert.Equal("第02天", Text("DayText"));
	}

	[Fact]
	public void TheMorningAfterTheDayEndFollowsTheFastMorningClampedButACollapseWakesAtTen()
	{
		StartInGrassland(100f, 4);
		WaitUntil(() => Shows("DayEndWindow"), 180);
		Assert.Equal(6, ES2.Load<int>(Player(DataKey.TAG_PLAYER_MORNING)));
		Game.Click("DayEndCloseButton");
		WaitUntil(() => Game.SceneName == "BaseCampScene" && !FadeManager.Instance.isFading);
		Assert.Equal("06:00", Text("TimeText"));

		// A collapse is not a night in bed: the wake hour goes back to ten.
		ES2.Save(0f, Player(DataKey.TAG_PLAYER_HUNGRY));
		ES2.Save("GrasslandScene", Player(DataKey.TAG_PLAYER_SCENE));
		Game.Boot(SaveDir);
		StartSurvival("GrasslandScene");
		WaitUntil(() => Shows("HungryDeadWindow"), 1);
		Assert.Equal(10, ES2.Load<int>(Player(DataKey.TAG_PLAYER_MORNING)));
	}

	[Fact]
	public void PauseSavesTheTimeAndTheNextStartGoesOnFromIt()
	{
		StartInGrassland();
		Game.Wait(10);
		Game.Pause();
		float saved = Saved(DataKey.TAG_SPEND_TIME);
		Assert.InRange(saved, 9.5f, 10.5f);

		Game.Boot(SaveDir);
		StartSurvival("GrasslandScene");
		Assert.InRange(AllDataAccessor.Instance.getDayTimer().getSpendTime(), saved, saved + 1f);
		Assert.StartsWith("10:3", Text("TimeText"));
	}

	[Fact]
	public void AnOpenWindowStopsTheClockAndHunger()
	{
		StartInGrassland();
		var window = EngineHost.SceneObjects().First(o => o.name == "MessageWindow");
		window.SetActive(true);
		Game.Wait(0.5f);
		float time = AllDataAccessor.Instance.getDayTimer().getSpendTime();
		float hungry = Hungry();
		Assert.True(AllDataAccessor.Instance.getDayTimer().Pause);
		Assert.Equal(time, Saved(DataKey.TAG_SPEND_TIME));
		Game.Wait(5);
		Assert.Equal(time, AllDataAccessor.Instance.getDayTimer().getSpendTime());
		Assert.Equal(hungry, Hungry());
	}
}
