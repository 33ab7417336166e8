// Cooking at the base camp.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the base camp pot: lighting it with gunpowder from the bag or the box, the saved fire
/// flag with its bonfire effect, the list of known cooking recipes and cooking one. The constructor
/// starts every test at the base camp. Give fills the bag and clears the recipe and tutorial
/// windows, UsePot walks to the pot and presses its event button, and Next taps the pot to move the
/// messages on.
/// </summary>
public class CookingTests : GameTest
{
	public CookingTests() { StartSurvival(); }

	static ItemBagDataHandler Bag { get { return AllDataAccessor.Instance.getBagHandler(); } }
	static ItemBoxDataHandler Box { get { return GameObject.Find("ItemBoxData").GetComponent<ItemBoxDataHandler>(); } }
	/// <summary>
	/// The fire is read from the mode's item keys, so it survives a reboot until the next morning
	/// clears it.
	/// </summary>
	static bool FireSaved { get { return ES2.Load<bool>(ItemKey(DataKey.TAG_COOKING_FIRE)); } }
	/// <summary>
	/// The fire counts as shown only if the Fire object is active and the bonfire image is not
	/// fully transparent.
	/// </summary>
	static bool FireShown { get { return Shows("Fire") && Game.Find("BonfireEffect").GetComponent<Image>().color.a > 0; } }

	/// <summary>Items picked up one by one, the found recipes' windows closed.</summary>
	static void Give(params int[] items)
	{
		foreach (var i in items) { Bag.addItem(i); Game.Wait(0.2f); }
		// New materials can reveal several recipes, each in its own window, so the loop closes
		// windows until none is left.
		while (Shows("RecipeWindow")) { Game.Click("RecipeCloseButton"); Game.Wait(0.1f); }
		if (Shows("InventTutorial")) { Game.Click("InventTutorialCloseButton"); }
	}

	/// <summary>Walks to the pot and presses the event button.</summary>
	static void UsePot()
	{
		// A missing or disabled event button means the player is not at the pot yet, so a tap on
		// the pot walks there first.
		if (!Shows("EventButton") || !Game.Find("EventButton").GetComponent<Button>().enabled)
		{
			Next();
			WaitUntil(() => Game.Find("EventButton").GetComponent<Button>().enabled, 10);
		}
		Assert.True(Game.Click("EventButton"));
		Game.Wait(0.3f);
	}

	static string Message { get { return Game.Find("MessageText").GetComponent<Text>().text; } }
	/// <summary>Taps the message on the pot, so a tap that closes it walks nowhere else.</summary>
	static void Next() { var p = Camera.main.WorldToScreenPoint(Cooking.Pot); Game.Tap(p.x, p.y); Game.Wait(0.3f); }

	[Fact]
	public void GunpowderLightsThePotThenAKnownCookingRecipeIsCooked()
	{
		// Stone and branch complete a craft recipe on the way, and Give closes its windows so the
		// pot event starts clean.
		Give(Assets.Stone, Assets.Branch, Assets.SmallFish, Assets.Gunpowder);
		UsePot();
		Assert.Equal("锅下面还没有生火。", Message);
		Next();
		Assert.Equal("・火药×1", Game.Find("MaterialText0").GetComponent<Text>().text);
		Game.Click("MaterialYesButton");
		Game.Wait(0.3f);
		Assert.True(FireSaved && FireShown);
		Assert.Equal(0, Bag.getItemNumInBag(Assets.Gunpowder));
		Next();
		// Only 烤鱼 is expected in the list, and making it uses up the small fish and the branch.
		var listed = Game.Find("CookingRecipeList").transform.Cast<Transform>().Select(t => t.Find("RecipeNameText").GetComponent<Text>().text);
		Assert.Equal(new[] { "烤鱼" }, listed);
		Assert.Equal("40%", Game.Find("CookingRecipeHealText").GetComponent<Text>().text);
		Assert.True(Game.Click("CookingMakeButton"));
		Assert.Equal(1, Bag.getItemNumInBag(Assets.GrilledFish));
		Assert.Equal(0, Bag.getItemNumInBag(Assets.SmallFish) + Bag.getItemNumInBag(Assets.Branch));
		Game.Click("CookingMadeOkButton");
		Game.Click("CookingCloseButton");
		// Lit: the pot opens the window at once.
		UsePot();
		Assert.True(Shows("CookingWindow"));
	}

	[Fact]
	public void WithoutGunpowderThePotStaysOutAndAKnownRecipeIsNeededToCook()
	{
		UsePot();
		Next();
		// Without gunpowder the first message is passed with Next, and the second says no fire can
		// be made.
		Assert.Equal("没有火药就生不了火。", Message);
		Next();
		Assert.False(FireSaved || Shows("MessageWindow"));

		Give(Assets.Gunpowder);
		UsePot();
		Next();
		Game.Click("MaterialYesButton");
		Game.Wait(0.3f);
		Next();
		Assert.Equal("还不知道任何料理的做法。", Message);
	}

	[Fact]
	public void GunpowderFromTheBoxLightsAFireThatLastsUntilTheNextMorning()
	{
		// Gunpowder kept only in the box still lights the pot, and the box's count of it drops to
		// zero.
		Box.addItem(Assets.Gunpowder);
		UsePot();
		Next();
		Game.Click("MaterialYesButton");
		Game.Wait(0.3f);
		Assert.Equal(0, Box.getItemNumInBox(Assets.Gunpowder));
		Assert.True(FireSaved);

		// After a reboot and a restart, the bonfire shows from the saved flag alone.
		Game.Boot(SaveDir);
		StartSurvival();
		Assert.True(FireShown);

		var nextDay = AllDataAccessor.Instance.getNextDay();
		// The next-day coroutine is run directly, without waiting for the day to end, and after
		// the fade back to camp both flag and effect are gone.
		nextDay.StartCoroutine(nextDay.readyTomorrowCoroutine(null));
		WaitUntil(() => !FadeManager.Instance.isFading && Game.SceneName == "BaseCampScene" && Game.Find("BonfireEffect") != null, 10);
		Game.Wait(0.5f);
		Assert.False(FireSaved || FireShown);
	}
}
