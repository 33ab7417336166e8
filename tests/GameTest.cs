// Base of the tests: each test starts the game at the title on a fresh save folder. The engine's
// state is global, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "island-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		UnityEngine.Random.InitState(1);
		Game.Boot(SaveDir);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}

	/// <summary>Runs frames until the condition holds, at most the given seconds of game time.</summary>
	protected static void WaitUntil(Func<bool> condition, float seconds = 30)
	{
		for (int i = 0; i < seconds * 30 && !condition(); i++) { Game.Frames(1); }
		Assert.True(condition(), "condition not reached in " + seconds + " s");
	}

	/// <summary>Starts survival from the title and waits for the base camp (or the saved place),
	/// by default as a player who has already seen the start message (tutorial flags 0-4 saved).</summary>
	protected static void StartSurvival(string scene = "BaseCampScene", bool startMessageSeen = true)
	{
		if (startMessageSeen)
		{
			var key = DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL;
			var flags = ES2.LoadList<bool>(key);
			for (int i = 0; i < 5; i++) { flags[i] = true; }
			ES2.Save<bool>(flags, key);
		}
		Assert.True(Game.Click("SurvivalButton"));
		WaitUntil(() => Game.SceneName == scene && !FadeManager.Instance.isFading);
	}

	/// <summary>Starts a new session at the title and goes to the mode's saved place.</summary>
	protected void StartAt(string scene, bool free)
	{
		Game.Boot(SaveDir);
		ES2.Save(scene, DataKey.DATAKEY_PLAYER_INFO + (free ? "Free" : "Survival") + DataKey.TAG_PLAYER_SCENE);
		Assert.True(Game.Click(free ? "FreeButton" : "SurvivalButton"));
		WaitUntil(() => Game.SceneName == scene && !FadeManager.Instance.isFading);
	}

	/// <summary>Starts survival in a place with the player standing at x, y, then puts the items in the bag.</summary>
	protected static void StartIn(string scene, float x, float y, params int[] items)
	{
		ES2.Save(scene, Player(DataKey.TAG_PLAYER_SCENE));
		ES2.Save(new Vector3(x, y, 0), Player(DataKey.TAG_PLAYER_POSITION));
		StartSurvival(scene);
		Game.Wait(0.5f);
		PutInBag(items);
	}

	protected static void PutInBag(params int[] items) { foreach (var i in items) { AllDataAccessor.Instance.getBagHandler().addItem(i); } }
	protected static int InBag(int item) { return AllDataAccessor.Instance.getBagHandler().getItemNumInBag(item); }
	/// <summary>The text of the event message window (or of another text object).</summary>
	protected static string Said(string text = "MessageText") { return Game.Find(text).GetComponent<UnityEngine.UI.Text>().text; }

	protected static string Player(string tag) { return ModeKey(DataKey.DATAKEY_PLAYER_INFO) + tag; }
	protected static string ItemKey(string tag) { return ModeKey(DataKey.DATAKEY_ITEM_INFO) + tag; }
	static string ModeKey(string key) { var m = AllDataAccessor.Instance.getMode(); return m.addModeInfo(key, m.getMode()); }

	/// <summary>A tap on the world point, where the player walks, then the given seconds of play.</summary>
	protected static void TapAt(Vector3 world, float seconds = 0)
	{
		var p = Camera.main.WorldToScreenPoint(world);
		Game.Tap(p.x, p.y);
		if (seconds > 0) { Game.Wait(seconds); }
	}

	protected static bool Shows(string name) { return Game.Find(name) != null; }
}
