// Ambience — clouds, waves, river, waterfall, animals.
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts a survival game and drives it through the GameTest helpers, checking the
/// ambience objects a scene spawns by their names.
/// </summary>
public class AmbienceTests : GameTest
{
	/// <summary>Goes to a place the way a door does, through the fade.</summary>
	static void Enter(string scene)
	{
		FadeManager.Instance.LoadLevel(scene, 1f, 1f);
		// Waiting for the fade to end as well as for the scene name keeps later steps from
		// starting mid-fade.
		WaitUntil(() => Game.SceneName == scene && !FadeManager.Instance.isFading);
	}

	static GameObject Animal() { return Game.Find("AnimalCharacter(Clone)"); }
	/// <summary>
	/// Only spawned copies are matched: the prefix and the (Clone) suffix are both required, so a
	/// scene's own objects that share the prefix are not counted.
	/// </summary>
	static IEnumerable<GameObject> Clones(string prefix) { return Game.Active().Where(o => o.name.StartsWith(prefix) && o.name.EndsWith("(Clone)")); }
	static string EscapeClip() { return Game.Find("AnimalEscape").GetComponent<Animator>().currentClip; }

	[Fact]
	public void PlacesComeAliveAndAnAnimalFleesFromThePlayer()
	{
		StartSurvival();
		Enter("GrasslandScene");
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Same(Camera.main, Game.Find("SharedCanvas").GetComponent<Canvas>().worldCamera);
		var animal = Animal();
		Assert.StartsWith("animal_", Game.Find("AnimalSurprise").GetComponent<SpriteRenderer>().sprite.name);
		TapAt(animal.transform.position);
		WaitUntil(() => Shows("AnimalEscape"), 5);
		WaitUntil(() => Animal() == null, 6);

		var cloud = Clones("Cloud").FirstOrDefault();
		WaitUntil(() => (cloud = Clones("Cloud").FirstOrDefault()) != null, 10);
		float x = cloud.transform.position.x;
		Game.Wait(1);
		// A smaller x one second later means the cloud drifts left.
		Assert.True(cloud.transform.position.x < x);
		// Waits up to 40 seconds for that cloud to be removed.
		WaitUntil(() => cloud == null, 40);

		Enter("SeaScene");
		var wave = Clones("Wave").First();
		// The first wave is gone within 4 seconds and a new one appears within 6 more, so waves
		// keep coming.
		WaitUntil(() => wave == null, 4);
		WaitUntil(() => Clones("Wave").Any(), 6);

		Enter("WaterfallScene");
		var river = Game.Find("AmbienceRiver").GetComponent<Renderer>().sharedMaterial;
		float offset = river.mainTextureOffset.y;
		Game.Wait(0.5f);
		// A changed texture offset after half a second shows the river scrolls.
		Assert.NotEqual(offset, river.mainTextureOffset.y);
		GameObject splash = null;
		WaitUntil(() => (splash = Clones("Splash").FirstOrDefault()) != null, 2);
		WaitUntil(() => splash == null, 1);
		Assert.Equal(50f, Game.Find("AmbienceWaterfallSound").GetComponent<AudioSource>().maxDistance);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void NoAnimalInThePlaceWhereTheGameStartedUntilItIsEnteredAgain()
	{
		// Saving the player's scene first makes the game start in the grassland, the place checked
		// here.
		ES2.Save("GrasslandScene", Player(DataKey.TAG_PLAYER_SCENE));
		StartSurvival("GrasslandScene");
		Assert.Null(Animal());
		Game.Wait(1);
		Assert.Equal(string.Empty, ES2.Load<string>(Player(DataKey.TAG_PLAYER_START_SCENE)));

		Enter("ForestScene");
		Enter("GrasslandScene");
		// Only after leaving and coming back does an animal appear.
		Assert.NotNull(Animal());
	}

	[Fact]
	public void AnimalFleesFromThePlayerOrWhenItsSurpriseEndsAndIsRemovedFiveSecondsLater()
	{
		StartSurvival();
		Enter("GrasslandScene");
		var animal = Animal();
		// The player comes from below left: the animal runs up, turned left.
		TapAt(animal.transform.position);
		WaitUntil(() => Shows("AnimalEscape"), 5);
		Assert.EndsWith("UpEscapeAnimation", EscapeClip());
		Assert.Equal(-1f, animal.transform.localScale.x);
		Game.Frames(1);
		Assert.False(Shows("AnimalSurprise"));
		// Still present 4.8 s after the escape began and gone by 5.1 s, which brackets the
		// five-second removal.
		Game.Wait(4.8f);
		Assert.NotNull(Animal());
		Game.Wait(0.3f);
		Assert.Null(Animal());

		// Left alone, it runs off by itself when its surprise clip ends.
		Enter("ForestScene");
		Enter("GrasslandScene");
		// Fifteen seconds with no tap: the surprise is still showing, and the escape follows
		// within six more seconds.
		Game.Wait(15);
		Assert.True(Shows("AnimalSurprise"));
		WaitUntil(() => Shows("AnimalEscape"), 6);
		Assert.EndsWith("DownEscapeAnimation", EscapeClip());
		WaitUntil(() => Animal() == null, 5.1f);

		// At the hill's cliff (off limits) the fleeing animal fades out.
		for (int i = 0; i < 10 && Animal() == null; i++) { Enter("ForestScene"); Enter("HillScene"); }
		TapAt(Animal().transform.position);
		WaitUntil(() => Shows("AnimalEscape"), 6);
		var escape = Game.Find("AnimalEscape").GetComponent<SpriteRenderer>();
		// The escape sprite reaches zero alpha within half a second while the animal still exists,
		// so a fade ends this escape, not removal.
		WaitUntil(() => escape.color.a == 0f, 0.5f);
		Assert.NotNull(Animal());
	}

	[Fact]
	public void CloudsComeEveryTenSecondsAndAreRemovedOnlyPastTheLeftEdge()
	{
		StartSurvival();
		Enter("HillScene");
		GameObject cloud = null;
		WaitUntil(() => (cloud = Clones("Cloud").FirstOrDefault()) != null, 10);
		float made = Time.time;
		float lastX = cloud.transform.position.x;
		// 40 * 30 frames is forty seconds at the 30 frames per second asserted in the first test.
		for (int i = 0; i < 40 * 30 && cloud != null; i++)
		{
			lastX = cloud.transform.position.x;
			Assert.True(lastX > -14.35f);
			Game.Frames(1);
			// The second cloud must come ten seconds after the first, to one decimal place;
			// zeroing made makes this check run only once.
			if (Clones("Cloud").Count() == 2 && made > 0) { Assert.Equal(10f, Time.time - made, 1); made = 0; }
		}
		Assert.True(cloud == null);
		// The last x seen lies between the edge and one frame's drift past it, 1.5 / 30 = 0.05
		// plus 0.001, so the cloud is removed on its first frame past the edge.
		Assert.InRange(lastX, -14.35f, -14.35f + 1.5f / 30 + 0.001f);
	}

	[Fact]
	public void WaterfallSoundRangeRisesFromZeroToItsMaximumInASecondAndStays()
	{
		StartSurvival();
		// Only the scene name is awaited, not the end of the fade, so the readings below start
		// from the first frames of the new scene.
		FadeManager.Instance.LoadLevel("WaterfallScene", 1f, 1f);
		WaitUntil(() => Game.SceneName == "WaterfallScene");
		var audio = Game.Find("AmbienceWaterfallSound").GetComponent<AudioSource>();
		Game.Frames(1);
		// 1 to 4 after one frame, 20 to 30 after half a second and exactly 50 after one second: a
		// rise from zero to 50 over a second, then it holds.
		Assert.InRange(audio.maxDistance, 1f, 4f);
		Game.Wait(0.5f);
		Assert.InRange(audio.maxDistance, 20f, 30f);
		Game.Wait(0.5f);
		Assert.Equal(50f, audio.maxDistance);
		Game.Wait(3);
		Assert.Equal(50f, audio.maxDistance);
	}
}
