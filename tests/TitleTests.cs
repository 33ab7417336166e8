// The title screen.
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tests check the save and the audio just after the title loads, then call Game.Boot(SaveDir)
/// to start again from what was saved.
/// </summary>
public class TitleTests : GameTest
{
	/// <summary>
	/// Base game keys are the base prefix followed by the tag.
	/// </summary>
	static string Base(string tag) { return DataKey.DATAKEY_GAME_BASE_INFO + tag; }

	[Fact]
	public void FirstLaunchCreatesSaveDataAtVersion104AndAppliesVolume()
	{
		// A first launch stores version 104, saves sound as 0 with the listener at full volume,
		// survival mode on and free mode locked.
		Assert.Equal(104, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION));
		Assert.Equal(0f, ES2.Load<float>(Base(DataKey.TAG_FLOAT_SOUND)));
		Assert.True(ES2.Load<bool>(Base(DataKey.TAG_MODE_SUVIVAL)));
		Assert.False(ES2.Load<bool>(Base(DataKey.TAG_FREE_OPEN)));
		Assert.Equal(string.Empty, ES2.Load<string>(DataKey.DATAKEY_PLAYER_INFO + "Free" + DataKey.TAG_PLAYER_SCENE));
		// The gallery list gets one flag per gallery sprite.
		Assert.Equal(Assets.Gallery.getSpriteCount(), ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_GALLERY).Count);
		Assert.Equal(1f, AudioListener.volume);
		// The first launch must log no errors.
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SaveAtVersion100RunsOnlyTheImportantItemCleanUpAndTheLibraryMerge()
	{
		string survivalItems = DataKey.DATAKEY_ITEM_INFO + "Survival", freeItems = DataKey.DATAKEY_ITEM_INFO + "Free";
		// The survival bag gets three screws, three empty bottles and two berries, all with
		// durability -1.
		var bag = new[] { Assets.Screw, Assets.Screw, Assets.Screw, Assets.EmptyBottle, Assets.EmptyBottle, Assets.EmptyBottle, Assets.Berry, Assets.Berry }
			.Select(i => new ItemSaveInfo { ItemIndex = i, Durable = -1 }).ToList();
		ES2.Save<ItemSaveInfo>(bag, survivalItems + DataKey.TAG_ITEM_BAG);
		// Survival has obtained item 0 and free mode item 2, so the merged library can be checked
		// entry by entry.
		ES2.Save<bool>(new List<bool> { true, false, false }, survivalItems + DataKey.TAG_ITEM_GET);
		ES2.Save<bool>(new List<bool> { false, false, true }, freeItems + DataKey.TAG_ITEM_GET);
		// Free mode has no bag saved and its one screw in the box: nothing of the survival bag counts there.
		ES2.Delete(freeItems + DataKey.TAG_ITEM_BAG);
		ES2.Save<ItemSaveInfo>(new List<ItemSaveInfo> { new ItemSaveInfo { ItemIndex = Assets.Screw, Durable = -1 } }, freeItems + DataKey.TAG_ITEM_BOX);
		ES2.Save(-80f, Base(DataKey.TAG_FLOAT_SOUND));
		// With version 100 saved, the boot below runs the upgrade and stores 104.
		PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_VERSION, 100);

		Game.Boot(SaveDir);

		Assert.Equal(104, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION));
		var kept = ES2.LoadList<ItemSaveInfo>(survivalItems + DataKey.TAG_ITEM_BAG).Select(i => i.ItemIndex).ToList();
		// Screws drop from three to one and empty bottles from three to two. The two berries are
		// kept.
		Assert.Equal(1, kept.Count(i => i == Assets.Screw));
		Assert.Equal(2, kept.Count(i => i == Assets.EmptyBottle));
		Assert.Equal(2, kept.Count(i => i == Assets.Berry));
		// Free mode's box keeps its one screw.
		Assert.Single(ES2.LoadList<ItemSaveInfo>(freeItems + DataKey.TAG_ITEM_BOX));
		var library = ES2.LoadList<bool>(DataKey.DATAKEY_ITEM_INFO + DataKey.TAG_ITEM_GET_LIBRARY);
		Assert.Equal(Assets.Items.getItemCount(), library.Count);
		// The merged library marks an item obtained if either mode had it: true, false, false with
		// false, false, true gives true, false, true.
		Assert.Equal(new[] { true, false, true }, library.Take(3));
		Assert.Equal(-80f, ES2.Load<float>(Base(DataKey.TAG_FLOAT_SOUND)));
		// The saved -80 is kept and is applied as a listener volume of 0.
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void SurvivalStartPlaysTheOpeningOnceThenGoesToTheSavedPlace()
	{
		// The first survival start plays the opening movie and saves its flag.
		Game.Click("SurvivalButton");
		Assert.True(Shows("MovieTexture"));
		StartSurvival();
		Assert.True(ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_MOVIE_OPENING));

		// After the reboot the movie flag skips the movie, and survival starts in the saved scene.
		ES2.Save("GrasslandScene", Player(DataKey.TAG_PLAYER_SCENE));
		Game.Boot(SaveDir);
		Game.Click("SurvivalButton");
		Assert.False(Shows("MovieTexture"));
		StartSurvival("GrasslandScene");
	}

	[Fact]
	public void FreeStartIsLockedUntilAnEndingOpensIt()
	{
		var free = Game.Find("FreeButton").GetComponent<Button>();
		// While locked the free button cannot be pressed and its text image is not white.
		Assert.False(free.interactable);
		Assert.NotEqual(Color.white, Game.Find("FreeTextImage").GetComponent<Image>().color);
		Assert.False(Game.Click("FreeButton"));

		ES2.Save(true, Base(DataKey.TAG_FREE_OPEN));
		// Free mode's own saved scene decides where the free start goes.
		ES2.Save("GrasslandScene", DataKey.DATAKEY_PLAYER_INFO + "Free" + DataKey.TAG_PLAYER_SCENE);
		Game.Boot(SaveDir);
		Assert.Equal(Color.white, Game.Find("FreeTextImage").GetComponent<Image>().color);
		Assert.True(Game.Click("FreeButton"));
		WaitUntil(() => Game.SceneName == "GrasslandScene");
		// Starting free mode saves the survival flag as false.
		Assert.False(ES2.Load<bool>(Base(DataKey.TAG_MODE_SUVIVAL)));
	}

	[Fact]
	public void SoundToggleSavesMutesAndIsShownAtTheNextStart()
	{
		Game.Click("SoundToggle");
		// One toggle saves -80 and sets the listener volume to 0, with the sound-off image shown.
		Assert.Equal(-80f, ES2.Load<float>(Base(DataKey.TAG_FLOAT_SOUND)));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Shows("SoundOffImage") && Game.Find("SoundOffImage").GetComponent<Image>().enabled);

		Game.Boot(SaveDir);
		// After a reboot the toggle reads off and the image stays on. Toggling again saves 0 and
		// restores volume 1.
		Assert.False(Game.Find("SoundToggle").GetComponent<Toggle>().isOn);
		Assert.True(Game.Find("SoundOffImage").GetComponent<Image>().enabled);
		Game.Click("SoundToggle");
		Assert.Equal(0f, ES2.Load<float>(Base(DataKey.TAG_FLOAT_SOUND)));
		Assert.Equal(1f, AudioListener.volume);
	}
}
