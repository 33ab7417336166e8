// The exits between the base camp and the grassland: a trigger on the map's side that saves the
// position where the player enters the other place and fades there (FadeSceneArea, SceneFader).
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
		static void GrasslandExit() { Exit("ToBaseCamp", -14, 0, "BaseCampScene", new Vector3(13, 0, 0)); }

		/// <summary>Solid walls just outside the map's edges keep the player on the map.</summary>
		[ScenePart("BaseCampScene", -40), ScenePart("GrasslandScene", -40), ScenePart("GroveScene", -40), ScenePart("JungleScene", -40),
			ScenePart("ForestScene", -40), ScenePart("SeaScene", -40), ScenePart("HillScene", -40), ScenePart("WaterfallScene", -40)]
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

		/// <summary>An exit area at x, y (1 by 4 units) to the scene, where the player stands at arrive.</summary>
		public static FadeSceneArea Exit(string name, float x, float y, string scene, Vector3 arrive)
		{
			var go = Obj(name, null, x, y);
			Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(1, 4));
			var fader = Add<SceneFader>(go, "_sceneName", scene, "_exitTime", 1f, "_enterTime", 1f);
			return Add<FadeSceneArea>(go, "_sceneFader", fader, "_fadePosition", arrive);
		}
	}
}
