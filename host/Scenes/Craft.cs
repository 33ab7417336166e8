// Recipes found and crafting, on the shared root: FindRecipe's recipe window and
// invention tutorial, and the craft screen the craft button opens. RecipeScreen also builds the
// cooking window of the base camp (Cooking.cs), which works the same way.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Craft
	{
		/// <summary>
		/// Dark grey, fully opaque colour. Recipe buttons use it as the default colour of a
		/// recipe's name; the not-makeable colour is red.
		/// </summary>
		static readonly Color TextColor = new Color(0.2f, 0.2f, 0.2f, 1f);

		[ScenePart("TitleScene", -90)]
		static void Shared()
		{
			// These lookups need earlier scene parts to have registered "Shared", "SharedCanvas",
			// "FindRecipe" and "CraftButton" under these names, so this part must run after them.
			var root = Get<Transform>("Shared");
			var canvas = Get<Transform>("SharedCanvas");
			var pause = Get<PauseTimer>("PauseTimer");

			// The recipe window shows each newly found product; the time stays stopped meanwhile.
			var window = Window("RecipeWindow", canvas);
			window.AddComponent<PauseTimer>();
			// This one keeper goes both to the window's ItemInfoUpdator and to FindRecipe's
			// _itemKeeper, so both work on the same instance.
			var keeper = window.AddComponent<ItemInfoKeeper>();
			// Starts empty; the StaticText on the window gets this Text with the INVENTED key.
			var invented = Text("RecipeInventedText", window.transform, 0, 300, "", 600);
			Add<StaticText>(window, "_key", StaticTextKey.TEXTKEY.INVENTED, "_text", invented);
			var image = Image("RecipeItemImage", window.transform, 0, 100, 200, 200);
			// Raycasts pass through the picture, so it does not catch clicks meant for the buttons
			// under it.
			image.raycastTarget = false;
			var energy = UI("RecipeEnergy", window.transform, 250, 100, 160, 60);
			Text("HealPercentText", energy.transform, 0, 0);
			Add<ItemInfoUpdator>(window, "_infoKeeper", keeper, "_itemNameText", Text("RecipeItemName", window.transform, 0, -50),
				"_itemDescText", Text("RecipeItemDesc", window.transform, 0, -130, "", 800, 100), "_itemImage", image, "_energy", energy);
			Places.CloseButton("RecipeCloseButton", window);

			var tutorial = Window("InventTutorial", canvas);
			Add<TutorialText>(tutorial, "_key", StaticTextKey.TUTORIAL_KEY.MAKE_ITEM, "_text", Text("InventTutorialText", tutorial.transform, 0, 100, "", 1000, 120));
			Places.CloseButton("InventTutorialCloseButton", tutorial);

			// FindRecipe gets the recipe window, its keeper and the tutorial only after all three
			// are built above.
			Set(Get<FindRecipe>("FindRecipe"), "_recipeWindow", window, "_itemKeeper", keeper, "_inventTuto", tutorial);

			// Always active, so it finds the item box on every scene load.
			var detector = Obj("RecipeCreatableDetector", root).AddComponent<RecipeCreatableDetector>();
			var craft = RecipeScreen("Craft", canvas, detector, false, StaticTextKey.TEXTKEY.CRAFT_NAME);
			var craftButton = Get<Button>("CraftButton");
			// A click first shows the craft screen, then calls stopTimer on that screen's own
			// PauseTimer. Its close button calls startTimer on the same PauseTimer.
			craftButton.onClick.AddPersistentListener(craft, "SetActive", true);
			craftButton.onClick.AddPersistentListener(craft.GetComponent<PauseTimer>(), "stopTimer");
		}

		/// <summary>A recipe screen ("Craft" or "Cooking"): the recipe list, the selected recipe's
		/// panel, the make button and a "made" notice that brings the screen back, rebuilt.</summary>
		public static GameObject RecipeScreen(string kind, Transform canvas, RecipeCreatableDetector detector, bool cooking, StaticTextKey.TEXTKEY title)
		{
			var window = Window(kind + "Window", canvas);
			window.AddComponent<PauseTimer>();
			Add<StaticText>(window, "_key", title, "_text", Text(kind + "TitleText", window.transform, 0, 480));

			var list = UI(kind + "RecipeList", window.transform, -500, 0, 600, 800);
			var group = list.AddComponent<ToggleGroup>();
			// Each cell is 560 by 80, the same size the recipe button prefab gives itself.
			Add<GridLayoutGroup>(list, "cellSize", new Vector2(560, 80), "spacing", new Vector2(0, 10), "constraintCount", 1);

			var panel = UI(kind + "RecipePanel", window.transform, 300, 0, 900, 800);
			var texts = new List<Text>();
			// The order of texts matters: indices 0 to 2 are the titles (y 350, 300, 250), 3 is
			// the heal text, and 4 to 7 are the material lines (y 0, -50, -100, -150). The data
			// setter gets this single list of eight.
			for (int i = 0; i < 3; i++) { texts.Add(Text(kind + "RecipeTitle" + i, panel.transform, 0, 350 - i * 50)); }
			var heal = UI(kind + "RecipeHeal", panel.transform, 250, 150, 200, 60);
			texts.Add(Text(kind + "RecipeHealText", heal.transform, 0, 0, "", 200));
			// This label is not in texts, so the data setter never gets it.
			Add<StaticText>(panel, "_key", StaticTextKey.TEXTKEY.NEED_MATERIAL, "_text", Text(kind + "NeedMaterialText", panel.transform, 0, 50));
			for (int i = 0; i < 4; i++) { texts.Add(Text(kind + "MaterialText" + i, panel.transform, 0, -i * 50)); }
			var image = Image(kind + "RecipeImage", panel.transform, -250, 150, 200, 200);
			image.raycastTarget = false;
			// On the window, so it keeps the image's size before the list's first selection resizes it.
			var sizeKeeper = Add<RecipeImageSizeKeeper>(window, "_recipeImage", image);
			// Only the craft screen has the bonfire mark, and it starts hidden. For cooking it
			// stays null, and only the craft setter gets it.
			Image bonfire = null;
			if (!cooking)
			{
				bonfire = Image(kind + "BonfireImage", panel.transform, -100, 250, 80, 80, Sprite("bonfire_mark"));
				bonfire.raycastTarget = false;
				bonfire.gameObject.SetActive(false);
			}
			var make = Button(kind + "MakeButton", panel.transform, 0, -300);
			make.gameObject.AddComponent<CanvasGroup>();

			var keeper = window.AddComponent<CreateRecipeKeeper>();
			// The cooking flag picks the setter type. The two types take their button and detector
			// under different field names: _cookingButton and _creatableDetector, against
			// _craftButton and _creatableDetect.
			ItemPrefabDataSetter setter = cooking
				? (ItemPrefabDataSetter)Add<CookingPrefabDataSetter>(window, "_group", group, "_recipeTextList", texts, "_recipeImage", image,
					"_cookingButton", make, "_recipeKeeper", keeper, "_creatableDetector", detector, "_sizeKeeper", sizeKeeper)
				: Add<CraftPrefabDataSetter>(window, "_group", group, "_recipeTextList", texts, "_recipeImage", image,
					"_craftButton", make, "_recipeKeeper", keeper, "_bonfireImage", bonfire, "_creatableDetect", detector, "_sizeKeeper", sizeKeeper);
			// Both creator types get the same field/value pairs: the list as content, the per-kind
			// button prefab, the setter and the recipe data.
			var fields = new object[] { "_content", list, "_prefab", RecipeButtonPrefab(kind), "_dataSetter", setter,
				"_recipe", Assets.Recipes, "_creatableDetect", detector };
			BaseCraftPrefabCreator creator = cooking ? (BaseCraftPrefabCreator)Add<CookingPrefabCreator>(list, fields) : Add<CraftPrefabCreator>(list, fields);
			Add<DisableAllDelete>(list, "_history", list);
			Set(keeper, "_prefabCreator", creator, "_creatableDetector", detector);

			var made = Window(kind + "MadeWindow", canvas);
			Add<StaticText>(made, "_key", StaticTextKey.TEXTKEY.CRAFTED, "_text", Text(kind + "MadeText", made.transform, 0, 100));
			var ok = Places.CloseButton(kind + "MadeOkButton", made);
			// Pressing OK on the "made" notice shows the recipe screen again.
			ok.onClick.AddPersistentListener(window, "SetActive", true);
			// The order of these listeners matters. createRecipe runs while the screen is still
			// active, then the screen hides and the notice shows.
			make.onClick.AddPersistentListener(keeper, "createRecipe");
			make.onClick.AddPersistentListener(window, "SetActive", false);
			make.onClick.AddPersistentListener(made, "SetActive", true);

			// Placed at (800, 450), the screen's top right corner.
			var close = Places.CloseButton(kind + "CloseButton", window, 800, 450);
			close.onClick.AddPersistentListener(window.GetComponent<PauseTimer>(), "startTimer");
			return window;
		}

		/// <summary>A recipe button: a toggle with the recipe's name (its title, coloured by
		/// whether it can be made) and heal value.</summary>
		static GameObject RecipeButtonPrefab(string kind)
		{
			return Prefab(kind + "RecipeButton", go =>
			{
				((RectTransform)go.transform).sizeDelta = new Vector2(560, 80);
				var img = go.AddComponent<Image>();
				img.sprite = Sprite("recipe_button");
				var t = go.AddComponent<Toggle>();
				t.targetGraphic = img;
				var name = Text("RecipeNameText", go.transform, -60, 0);
				Text("HealValueText", go.transform, 180, 0, "", 140);
				// CreateRecipeButton gets the name text and both colours, red for a recipe that
				// cannot be made.
				var button = Add<CreateRecipeButton>(go, "_titleText", name, "_defaultColor", TextColor, "_nonCreateColor", Color.red);
				// Every change of the toggle's value calls clickRecipeButton, whether the toggle
				// is switched on or off.
				t.onValueChanged.AddPersistentListener(button, "clickRecipeButton");
			}, true);
		}
	}
}
