// J1-J4: the title screen.
using Host;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void FirstLaunchCreatesSaveDataAtVersion104AndAppliesVolume()
	{
		Assert.Equal(104, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION));
		Assert.Equal(0f, ES2.Load<float>(DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FLOAT_SOUND));
		Assert.True(ES2.Load<bool>(DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_MODE_SUVIVAL));
		Assert.False(ES2.Load<bool>(DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void SurvivalStartPlaysTheOpeningOnceThenGoesToTheBaseCamp()
	{
		Game.Click("SurvivalButton");
		Assert.True(Shows("MovieTexture"));
		StartSurvival();
		Assert.True(ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_MOVIE_OPENING));
	}
}
