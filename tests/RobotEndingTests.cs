// The robot on the hill (engine, fuel, leaving) and the ending that opens free mode and
// resets the survival data.
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts survival in front of the hill robot and runs its Tank, Power and Engine choices
/// through Look and Choose, checking the message lines and the saved robot flags.
/// </summary>
public class RobotEndingTests : GameTest
{
	static readonly string Ev = DataKey.DATAKEY_EVENT_INFO;
	/// <summary>
	/// Fetched from the data accessor on every use, so it follows whichever bag the running game
	/// holds.
	/// </summary>
	static ItemBagDataHandler Bag { get { return AllDataAccessor.Instance.getBagHandler(); } }
	/// <summary>
	/// Advances the message at 960,540 with a short 0.1 second wait. Callers wait for windows
	/// themselves.
	/// </summary>
	static void Next() { Game.Tap(960, 540); Game.Wait(0.1f); }

	/// <summary>Survival started in front of the robot with the items in the bag.</summary>
	static void AtTheRobot(params int[] items)
	{
		// Saves the hill as the player's scene and a spot 1.7 below the robot, so survival starts
		// right at the robot.
		ES2.Save("HillScene", Player(DataKey.TAG_PLAYER_SCENE));
		ES2.Save(new Vector3(Robot.Spot.x, Robot.Spot.y - 1.7f, 0), Player(DataKey.TAG_PLAYER_POSITION));
		StartSurvival("HillScene");
		Game.Wait(0.5f);
		// Items are added only after the scene has loaded, straight into the bag.
		foreach (var i in items) { Bag.addItem(i); }
	}

	/// <summary>Opens the robot's event, chooses the part and waits for the first line after it.</summary>
	static void Look(string part)
	{
		Assert.True(Game.Click("EventButton"));
		Next();
		Assert.True(Game.Click(part + "Button"));
		// A part may open a message, a yes/no window or a material window. Whichever appears first
		// within a second ends the wait.
		WaitUntil(() => Shows("MessageWindow") || Shows("SelectWindow") || Shows("SelectMaterialWindow"), 1);
	}

	static void Choose(string button, string expect)
	{
		// Clicks the button, waits up to a second for the message, checks its text and then
		// advances past it.
		Assert.True(Game.Click(button));
		WaitUntil(() => Shows("MessageWindow"), 1);
		Assert.Equal(expect, Said());
		Next();
	}

	static void Fuel()
	{
		// Goes past the tank's first line to the material window and confirms the ten oil flowers.
		Look("Tank");
		Next();
		Choose("MaterialYesButton", "燃料箱装满了！");
	}

	[Fact]
	public void TheFuelledRobotLeavesAndTheEndingOpensFreeModeAndResetsSurvival()
	{
		// Three spent days are saved for the current mode so that the reset to 0 after the ending
		// can be seen.
		ES2.Save(3, ModeKey(DataKey.DATAKEY_GAME_INFO) + DataKey.TAG_SPEND_DAYS);
		// One berry and ten oil flowers: fuelling takes exactly the ten.
		AtTheRobot(Assets.Berry, Assets.OilFlower, Assets.OilFlower, Assets.OilFlower, Assets.OilFlower, Assets.OilFlower,
			Assets.OilFlower, Assets.OilFlower, Assets.OilFlower, Assets.OilFlower, Assets.OilFlower);
		Fuel();
		Assert.Equal(0, Bag.getItemNumInBag(Assets.OilFlower));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROBOT_FUEL));

		Look("Power");
		Assert.Equal("机器人的灯亮了！", Said());
		Next();
		Choose("YesButton", "再见了，这座岛。");
		Assert.True(Shows("RobotMovieTexture"));
		// The movie and the fade into the ending scene must finish within 12 seconds.
		WaitUntil(() => Game.SceneName == "EndingScene" && !FadeManager.Instance.isFading, 12);
		Assert.Equal("Robot", ES2.Load<string>(Ev + DataKey.TAG_EVENT_CLEAR_NAME));
		Assert.True(Shows("EndingRobot") && !Shows("EndingBoat") && !Shows("DayText"));

		WaitUntil(() => Shows("MessageWindow"), 8);
		Assert.True(Shows("EndingBlack") && !Shows("EndingShow"));
		Assert.Equal("恭喜通关！", Said());
		Next();
		Next();
		WaitUntil(() => Game.SceneName == "TitleScene" && !FadeManager.Instance.isFading, 5);

		Assert.True(ES2.Load<bool>(DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN));
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROBOT_ENDING));
		// After the ending, the gallery's index list for the title scene is exactly 11 and 12.
		Assert.Equal(new[] { 11, 12 }, Assets.Gallery.getIndexList("TitleScene"));
		// The ending resets survival: spent days 0, an empty bag, an empty scene name and the fuel
		// flag cleared. The free-open and ending flags stay set.
		Assert.Equal(0, ES2.Load<int>(ModeKey(DataKey.DATAKEY_GAME_INFO) + DataKey.TAG_SPEND_DAYS));
		Assert.Empty(ES2.LoadList<ItemSaveInfo>(ItemKey(DataKey.TAG_ITEM_BAG)));
		Assert.Equal("", ES2.Load<string>(Player(DataKey.TAG_PLAYER_SCENE)));
		Assert.False(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROBOT_FUEL));

		// Free mode, now open, has no robot: it has left.
		StartAt("HillScene", true);
		Assert.False(Shows("Robot") || Shows("RobotBack"));
	}

	[Fact]
	public void FuelIsRefusedUnderTenOilFlowersAndTakesExactlyTen()
	{
		AtTheRobot();
		// Nine oil flowers, one short of the ten the tank needs, so it gives the two refusal lines
		// and saves no flag.
		for (int i = 0; i < 9; i++) { Bag.addItem(Assets.OilFlower); }
		Look("Tank");
		Assert.Equal("燃料箱是空的。", Said());
		Next();
		Assert.Equal("要装满燃料箱需要10朵油花。", Said());
		Next();
		Assert.False(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROBOT_FUEL));

		// Two more make eleven. Fuelling takes exactly ten and leaves one, and the tank then
		// reports itself full.
		Bag.addItem(Assets.OilFlower);
		Bag.addItem(Assets.OilFlower);
		Fuel();
		Assert.Equal(1, Bag.getItemNumInBag(Assets.OilFlower));
		Look("Tank");
		Assert.Equal("燃料箱已经装满了。", Said());
	}

	[Fact]
	public void TheEngineComesOutIntoTheBagAndGoesBack()
	{
		AtTheRobot();
		Look("Engine");
		Assert.Equal("机器人装着引擎。", Said());
		Next();
		Choose("YesButton", "拆下了引擎。\n放进背包了。");
		Assert.False(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROBOT_ENGINE));
		Assert.Equal(1, Bag.getItemNumInBag(Assets.Engine));

		Look("Engine");
		Assert.Equal("机器人没有引擎。", Said());
		Next();
		Assert.Equal("・引擎×1", Game.Find("MaterialText0").GetComponent<Text>().text);
		Choose("MaterialYesButton", "装上了引擎！");
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROBOT_ENGINE));
		Assert.Equal(0, Bag.getItemNumInBag(Assets.Engine));
	}

	[Fact]
	public void ABagTooFullKeepsTheEngineInTheRobot()
	{
		AtTheRobot();
		// Sixteen stones leave no room for the engine in the bag. The engine flag stays true and
		// no engine is added.
		for (int i = 0; i < 16; i++) { Bag.addItem(Assets.Stone); }
		Look("Engine");
		Next();
		Choose("YesButton", "背包满了，拿不下引擎。\n整理一下背包再来吧。");
		Assert.True(ES2.Load<bool>(Ev + DataKey.TAG_EVENT_ROBOT_ENGINE));
		Assert.Equal(0, Bag.getItemNumInBag(Assets.Engine));
	}

	/// <summary>
	/// Builds the key for the current mode by passing the base key and the mode to addModeInfo.
	/// </summary>
	static string ModeKey(string key) { var m = AllDataAccessor.Instance.getMode(); return m.addModeInfo(key, m.getMode()); }
}
