// Cooking at the base camp: the pot (Bonfire, its fire), the "Cooking" event area with
// CookingEventHandler, the fire's glow (BonfireEffect) and the cooking window.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class Cooking
	{
		/// <summary>Where the pot stands at the base camp (world units).</summary>
		public static readonly Vector2 Pot = new Vector2(-5, -2);

		[ScenePart("BaseCampScene", 10)]
		static void PotAndWindow()
		{
			var pot = Obj("CookingPot", null, Pot.x, Pot.y);
			pot.AddComponent<SpriteRenderer>().sprite = Sprite("cooking_pot", 96, 96);
			var fire = Obj("Fire", pot.transform, 0, 0.3f);
			fire.AddComponent<SpriteRenderer>().sprite = Sprite("fire", 64, 64);
			fire.SetActive(false);
			Add<Bonfire>(pot, "_fire", fire);

			var glow = Image("BonfireEffect", SceneCanvas, 0, 0, 300, 300, Sprite("bonfire_glow"));
			glow.raycastTarget = false;
			glow.color = new Color(1f, 0.6f, 0.2f, 0f);
			var effect = Add<BonfireEffect>(glow.gameObject, "_bonfire", pot, "_bonfireEffect", glow);

			var box = Get<ItemBoxDataHandler>("ItemBoxData");
			var detector = Add<RecipeCreatableDetector>(Obj("CookingCreatableDetector"), "_boxHandler", box);
			var window = Craft.RecipeScreen("Cooking", SceneCanvas, detector, true, StaticTextKey.TEXTKEY.RECIPE_NAME);

			var area = Places.AddEventArea("Cooking", ConstData.EVENT_KIND.QUESTION, Pot.x, Pot.y);
			Add<CookingEventHandler>(area.gameObject, "_recipe", Assets.Recipes, "_cookingWindow", window, "_fire", fire,
				"_fireEffect", effect, "_kayaku", Assets.Item(Assets.Gunpowder), "_wood", Assets.Item(Assets.Log), "_itemBox", box);
		}
	}
}
