// Walking and moving between places.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WalkTests : GameTest
{
	/// <summary>
	/// Me looks the player up by name on every access, so after a scene change it finds the player
	/// of the scene now loaded.
	/// </summary>
	static GameObject Me { get { return Game.Find("Player"); } }
	static PlayerMoveState.MoveState State() { return Me.GetComponent<PlayerMoveState>().getMoveState(); }
	/// <summary>
	/// Only spawned copies count as footprints, since the name must end in "(Clone)".
	/// </summary>
	static List<GameObject> Footprints() { return Game.Active().Where(o => o.name.StartsWith("FootPrint") && o.name.EndsWith("(Clone)")).ToList(); }

	[Fact]
	public void TapWalksThereWithArrowFacingAndFadingFootprints()
	{
		StartSurvival();
		// The tap lands right of the centre of the 1920-pixel-wide screen, and the arrival arrow
		// is expected near x 4.
		Game.Tap(1400, 540);
		Assert.Equal(PlayerMoveState.MoveState.Walk, State());
		Assert.InRange(Game.Find("ArriveArrow").transform.position.x, 4f, 4.1f);
		Assert.Equal("PlayerRight", Me.GetComponent<Animator>().currentClip);
		Game.Wait(0.5f);
		var print = Footprints().First().GetComponent<SpriteRenderer>();
		// Half a second into the walk, the first footprint has begun to fade but is not yet gone:
		// its alpha lies between 0.5 and 0.99.
		Assert.InRange(print.color.a, 0.5f, 0.99f);
		WaitUntil(() => !Shows("ArriveArrow"), 5);
		Assert.Equal(PlayerMoveState.MoveState.Stop, State());
		Assert.InRange(Me.transform.position.x, 3.95f, 4.1f);
		// About 2.5 seconds after the stop, every footprint must have been removed.
		Game.Wait(2.5f);
		Assert.Empty(Footprints());
	}

	static void Arrive(string scene, float x, float y)
	{
		// Waiting for the fade as well as the scene name lets the position be compared exactly.
		WaitUntil(() => Game.SceneName == scene && !FadeManager.Instance.isFading);
		Assert.Equal(new Vector3(x, y, 0), Me.transform.position);
	}

	[Fact]
	public void ExitsLeadOverTheRepairedBridgeAndBackThenTheNextStartResumesThere()
	{
		// The bridge-repair event flag is saved before the start, so the game begins with the
		// bridge repaired.
		ES2.Save(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BRIDGE_REPAIR);
		Assert.False(Shows("SharedUI"));
		StartSurvival();
		Assert.True(Shows("SharedUI"));
		Game.Hold(1900, 540, 8);
		Arrive("GrasslandScene", -12, 0);
		Game.Hold(1900, 486, 12);
		TapAt(new Vector3(14.6f, -5, 0));
		Arrive("SeaScene", -12.5f, -4);
		TapAt(new Vector3(-14.8f, -4, 0));
		Arrive("GrasslandScene", 13, -5);
		// The players of the places left behind no longer hear scene loads.
		var loaded = (System.Delegate)typeof(SceneManager).GetField("sceneLoaded", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		// sceneLoaded is read through reflection because it is a private static field, and exactly
		// one of its handlers may belong to a PlayerMove.
		Assert.Single(loaded.GetInvocationList(), h => h.Target is PlayerMove);
		Game.Tap(1405, 840);
		// The one-second wait lets the walk finish, so the recorded position is final before the
		// quit and the boot from the same save directory.
		Game.Wait(1);
		var at = Me.transform.position;
		Game.Quit();
		Game.Boot(SaveDir);
		StartSurvival("GrasslandScene");
		Assert.True(Vector3.Distance(at, Me.transform.position) < 0.01f);
		Assert.Equal("PlayerLeftUp", Me.GetComponent<Animator>().currentClip);
	}

	[Fact]
	public void TheRiverAndTheTreeTopAreClosedBeforeTheBridgeAndTheClimb()
	{
		StartIn("GrasslandScene", 8, -4);
		TapAt(new Vector3(14.6f, -5, 0), 4);
		Assert.Equal("GrasslandScene", Game.SceneName);
		// The tap aims past the river at x 14.6, yet the player stays left of x 9.
		Assert.True(Me.transform.position.x < 9, "the river stops the player");
		// Rebooting gives the second start, in the jungle, a fresh game.
		Game.Boot(SaveDir);
		StartIn("JungleScene", 8, 3);
		TapAt(new Vector3(8, 8, 0), 4);
		Assert.True(Me.transform.position.y < 5.5f, "the tree top's walls stop the player");
	}

	[Fact]
	public void HoldRunsAndStopsOnReleaseWhileUiAndLetterboxTouchesDoNotMove()
	{
		StartSurvival();
		var states = new List<PlayerMoveState.MoveState>();
		// The move state is sampled after every frame of the hold, so a Run state that appears
		// only during the hold is caught. The handler is removed in finally, so the hook does not
		// outlive this test.
		System.Action record = () => states.Add(State());
		EngineHost.AfterFrame += record;
		try { Game.Hold(1400, 540, 1); } finally { EngineHost.AfterFrame -= record; }
		Assert.Contains(PlayerMoveState.MoveState.Run, states);
		Assert.Equal(PlayerMoveState.MoveState.Stop, State());
		Assert.False(Shows("ArriveArrow"));

		var start = Me.transform.position;
		Game.Tap(100, 990); // the zoom button
		Game.Wait(1);
		Assert.Equal(start, Me.transform.position);
		Screen.width = 2400; // bars of 241 pixels left and right
		try
		{
			// One frame lets the game react to the wider screen before the taps. The tap at x 100
			// falls in a bar, while x 400 is inside the picture.
			Game.Frames(1);
			Game.Tap(100, 540);
			Game.Wait(1);
			Assert.Equal(start, Me.transform.position);
			Game.Tap(400, 540);
			Assert.Equal(PlayerMoveState.MoveState.Walk, State());
		}
		finally { Screen.width = 1920; }
	}

	[Fact]
	public void ZoomSwitchesFiveAndEightAndTheViewStaysInsideTheMap()
	{
		StartSurvival();
		var cam = Camera.main;
		// The first click switches the zoom to 8 and the second switches it back to 5.
		foreach (var size in new[] { 8f, 5f })
		{
			Game.Click("ZoomButton");
			Assert.Equal(size, cam.orthographicSize);
			// Holding near the bottom-left corner drives the player toward the map's corner, where
			// the camera must clamp.
			Game.Hold(10, 10, 4);
			Game.Frames(1);
			var map = Game.Find("MapImage").GetComponent<SpriteRenderer>().bounds;
			// The view is twice the size high and that height times the aspect wide. For example,
			// size 5 with an aspect of 1.6 gives a view 16 by 10.
			var view = new Bounds(cam.transform.position, new Vector3(2 * size * cam.aspect, 2 * size, 0));
			Assert.True(view.min.x >= map.min.x - 0.01f && view.max.x <= map.max.x + 0.01f, "x " + view + " " + map);
			Assert.True(view.min.y >= map.min.y - 0.01f && view.max.y <= map.max.y + 0.01f, "y " + view + " " + map);
			Assert.True(view.min.x <= map.min.x + 0.01f, "the view reaches the map's left edge");
		}
	}

	[Fact]
	public void WalkBlockedByASolidColliderStopsAfterHalfASecond()
	{
		StartSurvival();
		var rock = Walk.Wall("Rock", 2, -2.5f, 1, 3);
		Game.Tap(1400, 540);
		WaitUntil(() => Me.transform.position.x > 1.05f);
		Game.Frames(2);
		var blockedAt = Me.transform.position;
		Game.Wait(0.3f);
		// After 0.3 seconds against the rock the player has not moved but is still walking.
		Assert.Equal(PlayerMoveState.MoveState.Walk, State());
		Assert.Equal(blockedAt, Me.transform.position);
		// The way clears and the walk goes on; a second stop counts its half second afresh.
		Object.Destroy(rock.gameObject);
		Walk.Wall("Rock2", 3.5f, -2.5f, 1, 3);
		WaitUntil(() => Me.transform.position.x > 2.5f);
		Game.Frames(3);
		Game.Wait(0.3f);
		Assert.Equal(PlayerMoveState.MoveState.Walk, State());
		// 0.3 plus 0.4 seconds passes the half second, so this check sees the stop.
		Game.Wait(0.4f);
		Assert.Equal(PlayerMoveState.MoveState.Stop, State());
		Assert.False(Shows("ArriveArrow"));
	}

	[Fact]
	public void PauseMidFadeKeepsTheExitPositionAndTheBaseCampSavesItsOrigin()
	{
		StartSurvival();
		Game.Pause();
		Assert.Equal(Vector3.zero, ES2.Load<Vector3>(Player(DataKey.TAG_PLAYER_POSITION)));
		Assert.Equal("BaseCampScene", ES2.Load<string>(Player(DataKey.TAG_PLAYER_SCENE)));

		// The hold carries the player to the exit, and the pause at full fade saves the arrival
		// point (-12, 0) in GrasslandScene.
		Game.Hold(1900, 540, 7.5f);
		WaitUntil(() => FadeManager.Instance.isFadeMax);
		Game.Pause();
		Assert.Equal(new Vector3(-12, 0, 0), ES2.Load<Vector3>(Player(DataKey.TAG_PLAYER_POSITION)));
		Assert.Equal("GrasslandScene", ES2.Load<string>(Player(DataKey.TAG_PLAYER_SCENE)));
	}
}
