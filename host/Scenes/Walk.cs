// The exits that join the places into one island: a trigger on the map's side that saves the
// position where the player enters the other place and fades there (FadeSceneArea, SceneFader).
// The base camp opens on the grassland, which leads north to the forest and south to the grove.
// The grassland's river parts the island: over the bridge lie the sea, the jungle beyond it and
// the waterfall beyond that; the top of the jungle's ivy climb leads on to the hill.
using UnityEngine;
using UnityEngine.SceneManagement;
using static Host.Build;

namespace Host
{
	public static class Walk
	{
		[ScenePart("BaseCampScene", -40)]
		static void BaseCampExit() { Exit("ToGrassland", 15, 0, "GrasslandScene", new Vector3(-12, 0, 0)); }

		[ScenePart("GrasslandScene", -40)]
		static void GrasslandExit()
		{
			Exit("ToBaseCamp", -14, 0, "BaseCampScene", new Vector3(13, 0, 0));
			Exit("ToForest", 0, 9.6f, "ForestScene", new Vector3(0, -7.5f, 0), 4, 0.8f);
			Exit("ToGrove", 0, -9.6f, "GroveScene", new Vector3(0, 7.5f, 0), 4, 0.8f);
			// East of the river, reached over the bridge.
			Exit("ToSea", 14.5f, -5, "SeaScene", new Vector3(-12.5f, -4, 0));
		}

		[ScenePart("ForestScene", -40)]
		static void ForestExit() { Exit("ToGrassland", 0, -9.6f, "GrasslandScene", new Vector3(0, 7.5f, 0), 4, 0.8f); }

		[ScenePart("GroveScene", -40)]
		static void GroveExit() { Exit("ToGrassland", 0, 9.6f, "GrasslandScene", new Vector3(0, -7.5f, 0), 4, 0.8f); }

		[ScenePart("SeaScene", -40)]
		static void SeaExits()
		{
			Exit("ToGrassland", -14.5f, -4, "GrasslandScene", new Vector3(13, -5, 0));
			Exit("ToJungle", 14.5f, 2, "JungleScene", new Vector3(-13.5f, 0, 0));
		}

		[ScenePart("JungleScene", -40)]
		static void JungleExits()
		{
			Exit("ToSea", -15.5f, 0, "SeaScene", new Vector3(12.5f, 2, 0));
			Exit("ToWaterfall", 15.5f, -3, "WaterfallScene", new Vector3(-12.5f, -8, 0));
			// The ivy's tree top, walled off below and on its sides, so only the climb reaches it;
			// its way on leads up to the hill.
			Wall("TreeTopWest", 6.3f, 7.6f, 0.4f, 4.8f);
			Wall("TreeTopEast", 9.7f, 7.6f, 0.4f, 4.8f);
			Wall("TreeTopFloor", 8, 5.2f, 4.2f, 0.4f);
			Exit("ToHill", 8, 9.6f, "HillScene", new Vector3(-12.5f, 0, 0), 2.8f, 0.8f);
		}

		/// <summary>The path down from the hill comes out beside the ivy's tree.</summary>
		[ScenePart("HillScene", -40)]
		static void HillExit() { Exit("ToJungle", -14.5f, 0, "JungleScene", new Vector3(11, 0, 0)); }

		[ScenePart("WaterfallScene", -40)]
		static void WaterfallExit() { Exit("ToJungle", -14.5f, -8, "JungleScene", new Vector3(13.5f, -3, 0)); }

		/// <summary>Solid walls just outside the map's edges keep the player on the map.</summary>
		[ScenePart("BaseCampScene", -40), ScenePart("GrasslandScene", -40), ScenePart("GroveScene", -40), ScenePart("JungleScene", -40),
			ScenePart("ForestScene", -40), ScenePart("SeaScene", -40), ScenePart("HillScene", -40), ScenePart("WaterfallScene", -40),
			ScenePart("CaveScene", -40), ScenePart("PondScene", -40), ScenePart("Ruin1Scene", -40), ScenePart("Ruin2Scene", -40)]
		static void Walls()
		{
			var size = Places.Maps[SceneManager.GetActiveScene().name];
			Wall("WallLeft", -size.x / 2 - 0.5f, 0, 1, size.y + 2);
			Wall("WallRight", size.x / 2 + 0.5f, 0, 1, size.y + 2);
			Wall("WallBottom", 0, -size.y / 2 - 0.5f, size.x + 2, 1);
			Wall("WallTop", 0, size.y / 2 + 0.5f, size.x + 2, 1);
		}

		public static BoxCollider2D Wall(string name, float x, float y, float w, float h)
		{
			return Add<BoxCollider2D>(Obj(name, null, x, y), "size", new Vector2(w, h));
		}

		/// <summary>An exit area at x, y (1 by 4 units on a side, or w by h) to the scene, where the player stands at arrive.</summary>
		public static FadeSceneArea Exit(string name, float x, float y, string scene, Vector3 arrive, float w = 1, float h = 4)
		{
			var go = Obj(name, null, x, y);
			Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(w, h));
			var fader = Add<SceneFader>(go, "_sceneName", scene, "_exitTime", 1f, "_enterTime", 1f);
			return Add<FadeSceneArea>(go, "_sceneFader", fader, "_fadePosition", arrive);
		}
	}
}
