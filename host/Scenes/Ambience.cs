// Ambience: what makes the places alive without input. Clouds drift over the open places,
// waves roll on the sea shore, the waterfall place has its river, waterfall, splashes and sound,
// lotus flowers float in the jungle, butterflies wander in the grove, and animals may wait in the
// grassland, forest and hill (the hill's stands by an off-limit cliff). The shared root sets the
// frame rate and gives the shared canvas each scene's camera.
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class Ambience
	{
		/// <summary>The animals that can appear, with the escape clips AnimalCharacterHandler plays.</summary>
		static readonly string[] AnimalNames = { "Rabbit", "Deer", "Boar" };

		[ScenePart("TitleScene", -90)]
		static void SharedRoot()
		{
			Get<Transform>("Shared").gameObject.AddComponent<FPSSetting>();
			Get<Transform>("SharedCanvas").gameObject.AddComponent<SetRendererCamera>();
		}

		[ScenePart("GrasslandScene")] static void Grassland() { Clouds(); Animals(100f, 1f, 0f, 0f, Animal("Rabbit", 2f), Animal("Deer", 1f)); }
		[ScenePart("HillScene")]
		static void Hill()
		{
			Clouds();
			Animals(60f, -1f, -5f, 3f, Animal("Boar", 1f), Animal("Rabbit", 1f));
			// The cliff edge beside the hill's animal: a fleeing animal fades out there.
			var cliff = Obj("AmbienceOffLimitCliff", null, -6f, 3f);
			cliff.tag = "OffLimit";
			Add<BoxCollider2D>(cliff, "isTrigger", true, "size", new Vector2(1.5f, 4f));
		}
		[ScenePart("ForestScene")] static void Forest() { Animals(80f, -1f, 4f, 2f, Animal("Boar", 1f), Animal("Deer", 2f)); }

		[ScenePart("SeaScene")]
		static void Sea()
		{
			Clouds();
			var waves = new List<GameObject>();
			for (int i = 0; i < 2; i++)
			{
				int n = i;
				waves.Add(Prefab("Wave" + n, go =>
				{
					go.AddComponent<SpriteRenderer>().sprite = Sprite("wave" + n, 300, 60);
					Animator(go, null, Clip("WaveAnimation", 3f, "endWaveAnimation"));
					go.AddComponent<WaveAnimation>();
				}));
			}
			var shore = Obj("WaveShore", null, 0, -6.5f);
			for (int i = 0; i < 3; i++)
			{
				Add<WaveAnimationCreator>(Obj("WaveCreator" + i, shore.transform, -8f + i * 8f, 0), "_waveList", new List<GameObject>(waves),
					"_goal", new Vector3(0, 1f, 0), "_moveSpeed", 1f + i * 0.2f, "_createSec", 4f + i);
			}
			// A gull circling over the sea, played through a legacy Animation.
			var gull = Obj("Seagull", null, 4f, 2f);
			gull.AddComponent<SpriteRenderer>().sprite = Sprite("seagull", 48, 32);
			var gullAnimation = gull.AddComponent<Animation>();
			gullAnimation.clips.Add(Clip("SeagullAnimation", 4f, null, true));
			Add<AnimationManager>(gull, "_animeName", "SeagullAnimation", "_animation", gullAnimation);
		}

		[ScenePart("WaterfallScene")]
		static void Waterfall()
		{
			var river = Obj("AmbienceRiver", null, 0, 2f);
			var riverRenderer = river.AddComponent<MeshRenderer>();
			riverRenderer.sharedMaterial = new Material { name = "RiverMaterial", mainTexture = new Texture2D(64, 256) { name = "river" } };
			river.AddComponent<RiverAnimation>();
			Add<MeshRenderSorting>(river, "_sortLayerName", "BackGround", "_sortOrder", 2);

			var fall = Obj("AmbienceWaterfall", null, 0, 13f);
			var fallRenderer = fall.AddComponent<MeshRenderer>();
			fallRenderer.sharedMaterial = new Material { name = "WaterfallMaterial", mainTexture = new Texture2D(64, 256) { name = "waterfall" } };
			Add<WaterfallAnimation>(fall, "_speed", 0.1f);
			Add<MeshRenderSorting>(fall, "_sortLayerName", "BackGround", "_sortOrder", 3);

			var sound = Obj("AmbienceWaterfallSound", fall.transform);
			var audio = Add<AudioSource>(sound, "clip", new AudioClip("sound_waterfall"), "loop", true, "playOnAwake", true);
			Add<WaterfallSoundHandler>(sound, "_audio", audio);

			var splashes = new List<GameObject>();
			for (int i = 0; i < 2; i++)
			{
				int n = i;
				splashes.Add(Prefab("Splash" + n, go =>
				{
					var r = go.AddComponent<SpriteRenderer>();
					r.sprite = Sprite("splash" + n, 32, 32);
					Add<WaterfallSplash>(go, "_splash", r);
				}));
			}
			// The splashes start at the waterfall's lip and fall to its foot (Y 11.5).
			for (int i = 0; i < 3; i++)
			{
				Add<WaterfallSplashCreator>(Obj("SplashCreator" + i, fall.transform, -1.5f + i * 1.5f, 2f), "_splashList", new List<GameObject>(splashes));
			}
		}

		[ScenePart("JungleScene")]
		static void Jungle()
		{
			var pond = Obj("LotusPond", null, -5f, -4f);
			for (int i = 0; i < 3; i++)
			{
				var lotus = Obj("Lotus" + i, pond.transform, i * 1.2f, (i % 2) * 0.8f);
				lotus.AddComponent<SpriteRenderer>().sprite = Sprite("lotus", 48, 48);
				var animator = Animator(lotus, null, Clip("HasuAnimation", 3f, null, true));
				Add<HasuAnimation>(lotus, "_animator", animator, "_offSet", i * 0.3f, "_speed", 0.8f + i * 0.2f);
			}
		}

		[ScenePart("GroveScene")]
		static void Grove()
		{
			for (int i = 0; i < 2; i++)
			{
				var fly = Obj("Butterfly" + i, null, -3f + i * 6f, 1f);
				fly.AddComponent<SpriteRenderer>().sprite = Sprite("butterfly", 24, 24);
				var animator = Animator(fly, null, Clip("ButterflyAnimation", 1f, null, true));
				Add<AnimationManager>(fly, "_animeName", "ButterflyAnimation", "_animator", animator, "_startTime", i * 0.5f);
				Add<RandomPosition>(fly, "_radius", 1.5f, "_time", 3f, "_speed", 0.5f);
			}
		}

		/// <summary>A cloud every 10 s from the map's right edge, drifting left.</summary>
		static void Clouds()
		{
			var clouds = new List<CloudHandler>();
			for (int i = 0; i < 3; i++)
			{
				int n = i;
				clouds.Add(Prefab("Cloud" + n, go =>
				{
					go.AddComponent<SpriteRenderer>().sprite = Sprite("cloud" + n, 200 + n * 50, 100);
					Add<Rigidbody2D>(go, "gravityScale", 0f, "isKinematic", true, "bodyType", RigidbodyType2D.Kinematic);
				}).AddComponent<CloudHandler>());
			}
			var parent = Obj("Clouds", null, 15f, 0);
			Add<CloudCreator>(Obj("CloudCreator"), "_clouds", clouds, "_parent", parent,
				"_minY", 0f, "_maxY", 8f, "_minSpeed", 1f, "_maxSpeed", 1.5f);
		}

		static AnimalSelector.StructAnimalAppear Animal(string name, float percent)
		{
			return Struct<AnimalSelector.StructAnimalAppear>("_animal", Sprite("animal_" + name.ToLower(), 64, 64), "_animalName", name, "_percent", percent);
		}

		/// <summary>An animal creator with its selector and the animal prefab: the animal stands
		/// surprised (its sprite set by the creator) until the player comes near or the surprise
		/// clip ends, then plays its escape clip.</summary>
		static void Animals(float successPer, float scaleX, float x, float y, params AnimalSelector.StructAnimalAppear[] animals)
		{
			var prefab = Prefab("AnimalCharacter", go =>
			{
				Add<Rigidbody2D>(go, "gravityScale", 0f, "isKinematic", true, "bodyType", RigidbodyType2D.Kinematic);
				var surprise = Obj("AnimalSurprise", go.transform);
				surprise.AddComponent<SpriteRenderer>();
				var surpriseAnimator = Animator(surprise, "AnimalSurprise", Clip("AnimalSurprise", 20f, "endSurprise"));
				var escape = Obj("AnimalEscape", go.transform);
				var escapeRenderer = escape.AddComponent<SpriteRenderer>();
				escapeRenderer.sprite = Sprite("animal_escape", 64, 64);
				var clips = new List<AnimationClip>();
				foreach (var name in AnimalNames)
				{
					clips.Add(Clip(name + "UpEscapeAnimation", 2f));
					clips.Add(Clip(name + "DownEscapeAnimation", 2f));
				}
				var escapeAnimator = Animator(escape, null, clips.ToArray());
				Add<CircleCollider2D>(escape, "isTrigger", true, "radius", 0.6f);
				Add<AnimalFadeCharacterCollider>(escape, "_render", escapeRenderer);
				escape.SetActive(false);
				var handler = Add<AnimalCharacterHandler>(go, "_surpriseAnime", surpriseAnimator, "_escapeAnime", escapeAnimator);
				Add<AnimalCharacterAnimationHandler>(surprise, "_animalHandler", handler);
				var collider = Add<CircleCollider2D>(go, "isTrigger", true, "radius", 1f);
				Add<AnimalCharacterCollider>(go, "_animal", handler, "_collider", collider);
			});
			var parent = Obj("AnimalParent", null, x, y);
			var creator = Obj("AnimalCreator");
			var selector = Add<AnimalSelector>(creator, "_successPer", successPer, "_animalList", List(animals));
			Add<AnimalCharacterCreator>(creator, "_selector", selector, "_parent", parent, "_prefab", prefab, "_scaleX", scaleX);
		}
	}
}
