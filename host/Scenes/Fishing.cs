// SeaScene: the fishing spot (J16). The "Fishing" event area with its FishingEventHandler, the rod
// selector listing the bag, the casting show (PlayerFishing on the player, the splash, the fishing
// button) and the view of the catch.
using System;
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
			var rods = Window("RodSelectWindow", canvas);
			var title = Text("RodSelectText", rods.transform, 0, 450);
			Add<StaticText>(title.gameObject, "_key", StaticTextKey.TEXTKEY.PLEASE_SELECT_ROD, "_text", title);
			var keeper = rods.AddComponent<ItemInfoKeeper>();
			var rodView = Window("RodViewWindow", rods.transform);
			Add<ItemInfoUpdator>(rodView, "_infoKeeper", keeper, "_itemNameText", Text("RodNameText", rodView.transform, 0, 250),
				"_itemDescText", Text("RodDescText", rodView.transform, 0, -100, "", 800, 120), "_itemImage", Image("RodImage", rodView.transform, 0, 80, 200, 200));
			var use = Button("RodUseButton", rodView.transform, -150, -300, rodView, "SetActive", false);
			use.onClick.AddPersistentListener(rods, "SetActive", false);
			Places.CloseButton("RodBackButton", rodView, 150, -300);
			var list = UI("RodList", rods.transform, 0, 0, 1200, 600);
			var setter = Add<FishingRodButtonDataSetter>(rods, "_fishingEvent", handler, "_infoKeeper", keeper, "_itemViewWindow", rodView);
			Add<ItemPrefabCreator>(rods, "_content", list, "_prefab", ItemButton("RodButton", typeof(FishingInfoViewButton), "touchFishingRodButton"), "_dataSetter", setter);
			Add<DisableAllDelete>(rods, "_history", list);
			var close = Button("RodCloseButton", rods.transform, 0, -450, handler, "cancelRod");
			close.onClick.AddPersistentListener(rods, "SetActive", false);

			Set(handler, "_rods", List(Assets.Item(Assets.WoodRod), Assets.Item(Assets.BambooRod), Assets.Item(Assets.LegendRod)),
				"_mimizu", Assets.Item(Assets.Worm), "_selector", selector, "_dontTouchArea", dontTouch.gameObject,
				"_fishingButton", fishingButton, "_fishingView", view, "_fishImage", fishImage, "_fishName", fishName,
				"_rodSelector", rods, "_splash", splashAnimator);
		}

		/// <summary>The button prefab of a bag list (ItemPrefabCreator): an "ItemImage" and an eat label
		/// inside, its click calling the view button's method.</summary>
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
