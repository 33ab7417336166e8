// SeaScene: the fishing spot. The "Fishing" event area with its FishingEventHandler, the rod
// selector listing the bag, the casting show (PlayerFishing on the player, the splash, the fishing
// button) and the view of the catch.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Fishing
	{
		/// <summary>Where the spot is on the sea map (world units), right of the player's start.</summary>
		public static readonly Vector2 Spot = new Vector2(3, -2);

		[ScenePart("SeaScene")]
		static void Make()
		{
			var canvas = SceneCanvas;
			var player = Get<GameObject>("Player");

			var rodObj = Obj("FishingRod", player.transform, 0.4f, 0.2f);
			rodObj.AddComponent<SpriteRenderer>().sprite = Sprite("rod_wood", 48, 96);
			rodObj.SetActive(false);
			Add<PlayerFishing>(player, "_animator", player.GetComponent<Animator>(), "_rod", rodObj,
				"_rodSprite", List(Sprite("rod_wood", 48, 96), Sprite("rod_bamboo", 48, 96), Sprite("rod_legend", 48, 96)));

			var area = Places.AddEventArea("Fishing", ConstData.EVENT_KIND.FISHING, Spot.x, Spot.y);
			var handler = area.gameObject.AddComponent<FishingEventHandler>();

			var selector = Add<FishingSelector>(Obj("FishingSelector"), "_fishingPercent", 70f, "_screw", Assets.Item(Assets.Screw),
				"_fishList", List(
					Struct<FishingSelector.StructCatchFish>("_fish", Assets.Item(Assets.SmallFish), "_percent", 70f),
					Struct<FishingSelector.StructCatchFish>("_fish", Assets.Item(Assets.BigFish), "_percent", 30f)));

			var splash = Obj("FishingSplash", null, Spot.x + 1, Spot.y);
			splash.AddComponent<SpriteRenderer>().sprite = Sprite("fishing_splash", 96, 64);
			var splashAnimator = Animator(splash, "FishingSplashAnimation", Clip("FishingSplashAnimation", 1f, null, true));
			splash.SetActive(false);

			var dontTouch = Image("FishingDontTouchArea", canvas, 0, 0, Screen.width, Screen.height, Sprite("dont_touch"));
			dontTouch.color = new Color(0, 0, 0, 0.01f);
			dontTouch.gameObject.SetActive(false);
			var fishingButton = Button("FishingButton", canvas, 0, -300, null, null, null, 240, 240).gameObject;
			fishingButton.SetActive(false);

			// The view of the catch: its image is sized to the fish's sprite.
			var view = Window("FishingView", canvas);
			var fishOut = Text("FishOutText", view.transform, 0, 300);
			Add<StaticText>(fishOut.gameObject, "_key", StaticTextKey.TEXTKEY.FISH_OUT, "_text", fishOut);
			var fishImage = Image("FishImage", view.transform, 0, 50, 256, 256);
			var sizeKeeper = Add<RecipeImageSizeKeeper>(fishImage.gameObject, "_recipeImage", fishImage);
			Add<FishingImageSizeChanger>(fishImage.gameObject, "_sizeKeeper", sizeKeeper, "_image", fishImage);
			var fishName = Text("FishNameText", view.transform, 0, -150);
			Places.CloseButton("FishingViewCloseButton", view);

			// The rod selector: the bag's items, only rods pressable; a rod shows its details with a use button.
			var rods = SelectWindow("RodSelectWindow", "Rod", StaticTextKey.TEXTKEY.PLEASE_SELECT_ROD, null, handler, "cancelRod", "RodUseButton");
			var setter = Add<FishingRodButtonDataSetter>(rods.window, "_fishingEvent", handler, "_infoKeeper", rods.keeper, "_itemViewWindow", rods.view);
			Add<ItemPrefabCreator>(rods.window, "_content", rods.list, "_prefab", ItemButton("RodButton", typeof(FishingInfoViewButton), "touchFishingRodButton"), "_dataSetter", setter);

			Set(handler, "_rods", List(Assets.Item(Assets.WoodRod), Assets.Item(Assets.BambooRod), Assets.Item(Assets.LegendRod)),
				"_mimizu", Assets.Item(Assets.Worm), "_selector", selector, "_dontTouchArea", dontTouch.gameObject,
				"_fishingButton", fishingButton, "_fishingView", view, "_fishImage", fishImage, "_fishName", fishName,
				"_rodSelector", rods.window, "_splash", splashAnimator);
		}

		/// <summary>The button prefab of a bag list (ItemPrefabCreator): an "ItemImage" and an eat label
		/// inside, its click calling the view button's method.</summary>
		/// <summary>A window choosing an item of the bag (fishing rods, traps, what to throw in the pond):
		/// the list the caller fills through its data setter, the chosen item's view with its use buttons
		/// (each closes the window), a back button, and a close button calling the event's cancel.</summary>
		public static (GameObject window, GameObject view, GameObject list, ItemInfoKeeper keeper, List<GameObject> uses) SelectWindow(
			string name, string prefix, StaticTextKey.TEXTKEY title, ItemInfoKeeper keeper, UnityEngine.Object cancelTarget, string cancel, params string[] useButtons)
		{
			var window = Window(name, SceneCanvas);
			var text = Text(prefix + "SelectText", window.transform, 0, 450);
			Add<StaticText>(text.gameObject, "_key", title, "_text", text);
			keeper = keeper ?? window.AddComponent<ItemInfoKeeper>();
			var view = Window(prefix + "ViewWindow", window.transform);
			Add<ItemInfoUpdator>(view, "_infoKeeper", keeper, "_itemNameText", Text(prefix + "NameText", view.transform, 0, 250),
				"_itemDescText", Text(prefix + "DescText", view.transform, 0, -100, "", 800, 120), "_itemImage", Image(prefix + "Image", view.transform, 0, 80, 200, 200));
			var uses = new List<GameObject>();
			foreach (var useName in useButtons)
			{
				var use = Button(useName, view.transform, -150, -300, view, "SetActive", false);
				use.onClick.AddPersistentListener(window, "SetActive", false);
				uses.Add(use.gameObject);
			}
			Places.CloseButton(prefix + "BackButton", view, 150, -300);
			var list = UI(prefix + "List", window.transform, 0, 0, 640, 640);
			Add<GridLayoutGroup>(list, "cellSize", new Vector2(140, 140), "spacing", new Vector2(20, 20), "constraintCount", 4);
			Add<DisableAllDelete>(window, "_history", list);
			var close = Button(prefix + "CloseButton", window.transform, 0, -450, cancelTarget, cancel);
			close.onClick.AddPersistentListener(window, "SetActive", false);
			return (window, view, list, keeper, uses);
		}

		public static GameObject ItemButton(string name, Type viewButton, string method)
		{
			var was = EngineHost.CreatingAssets;
			EngineHost.CreatingAssets = true;
			try
			{
				var button = Button(name, null, 0, 0, null, null, null, 120, 120);
				Image("ItemImage", button.transform, 0, 0, 100, 100).raycastTarget = false;
				var eat = Image("EatLabel", button.transform, 35, -45, 50, 24, Sprite("eat_label"));
				eat.raycastTarget = false;
				eat.gameObject.SetActive(false);
				var view = (Component)button.gameObject.AddComponent(viewButton);
				Set(view, "_eatLabel", eat);
				button.onClick.AddPersistentListener(view, method);
				return button.gameObject;
			}
			finally { EngineHost.CreatingAssets = was; }
		}
	}
}
