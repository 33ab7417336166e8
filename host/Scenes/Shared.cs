// The shared objects that live across scenes (the DontDestory root of the title scene): data
// handlers, managers, the clock, and the shared windows. Other parts add to it through the names
// kept in Build.Named ("Shared", "SharedUI", "SharedCanvas" and each handler's type name).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// Only Root is built here; everything is parented under the DontDestory root made in the title
	/// scene.
	/// </summary>
	public static class Shared
	{
		[ScenePart("TitleScene", -100)]
		static void Root()
		{
			// Assets is readied before its Items, Gallery and Recipes lists are read below.
			Assets.Ensure();
			var root = Obj("DontDestory");
			root.AddComponent<DontDestory>();
			Named["Shared"] = root.transform;
			// Centred at half the screen size and as large as the screen; all shared UI is placed
			// under this canvas.
			var canvas = UI("SharedCanvas", root.transform, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
			canvas.AddComponent<Canvas>();
			Named["SharedCanvas"] = canvas.transform;
			// What DontDestoryVisibleList hides outside the places.
			var sharedUI = UI("SharedUI", canvas.transform, 0, 0, 0, 0);
			Named["SharedUI"] = sharedUI.transform;

			var data = Obj("AllDataAccessor", root.transform);
			var mode = data.AddComponent<ModeGetter>();
			var accessor = data.AddComponent<AllDataAccessor>();
			// The save data is made or migrated before the other handlers wake and load it.
			var init = Obj("InitData", root.transform);
			// InitData is given the important-item delete handler and the library list handler,
			// both on its own object.
			var importantDelete = Add<DoubleImportantItemDeleteHandler>(init, "_itemList", Assets.Items);
			var initLibrary = init.AddComponent<InitLibraryItemListHandler>();
			var initData = Add<InitData>(init, "_galleryImageList", Assets.Gallery, "_importantDelete", importantDelete, "_initLibrary", initLibrary);
			Named["InitData"] = initData;
			var bag = Obj("ItemBagData", root.transform);
			var findRecipe = Add<FindRecipe>(bag, "_recipe", Assets.Recipes);
			var bagHandler = Add<ItemBagDataHandler>(bag, "_findRecipe", findRecipe);
			var time = Obj("DayTimer", root.transform);
			var pause = time.AddComponent<PauseTimer>();
			var dayTimer = time.AddComponent<DayTimer>();
			// The day's fader leads to BaseCampScene with one second out and one second in.
			// DayTimeNextHandler uses it together with the PauseTimer on the same object.
			var fader = Add<SceneFader>(time, "_sceneName", "BaseCampScene", "_exitTime", 1f, "_enterTime", 1f);
			var nextDay = Add<DayTimeNextHandler>(time, "_sceneFader", fader, "_pause", pause);
			var hungry = Obj("Hungry", root.transform).AddComponent<HungryUpdator>();

			// Made without a listener at the bottom right of SharedUI, so it hides whenever
			// SharedUI does.
			var craftButton = Button("CraftButton", sharedUI.transform, 860, -300, null, null, null, 120, 120);
			craftButton.gameObject.AddComponent<CanvasGroup>();
			Named["CraftButton"] = craftButton;
			var craft = Add<CraftInventionDetector>(Obj("CraftInvention", root.transform), "_recipe", Assets.Recipes, "_button", craftButton);

			var visible = Add<VisibleObject>(Obj("Visible", root.transform), "_visibleList", List(sharedUI.gameObject));
			// SharedUI is the only object in the visible list, and it is hidden in TitleScene,
			// GalleryScene and EndingScene.
			Add<DontDestoryVisibleList>(visible.gameObject, "_visible", visible, "_disableSceneNameList", List("TitleScene", "GalleryScene", "EndingScene"));

			var eyecatch = UI("DayEyecatch", canvas.transform, 0, 0, Screen.width, Screen.height);
			var eyecatchGroup = eyecatch.AddComponent<CanvasGroup>();
			Add<DayEyecatch>(eyecatch, "_canvasGroup", eyecatchGroup, "_dayText", Text("DayCardText", eyecatch.transform, 0, 0));
			// The day eyecatch is full screen and starts inactive.
			eyecatch.SetActive(false);

			// AllDataAccessor is filled last, after every handler it refers to exists.
			Set(accessor, "_allItemList", Assets.Items, "_bagHandler", bagHandler, "_dayTimer", dayTimer,
				"_nextDay", nextDay, "_visible", visible, "_mode", mode, "_dayEyecatch", eyecatch, "_hungry", hungry,
				"_craftInvention", craft);


			// Made after the eyecatch, so it comes later among the canvas's children and draws
			// over it. With raycastTarget off, it never blocks taps on the UI beneath.
			var fadeImage = Image("FadeImage", canvas.transform, 0, 0, Screen.width, Screen.height, Sprite("fade"));
			fadeImage.raycastTarget = false;
			Add<FadeManager>(Obj("FadeManager", root.transform), "_fadeImage", fadeImage);

			var sound = Obj("SoundManager", root.transform);
			var seSource = sound.AddComponent<AudioSource>();
			// The sound effect clips are given in this order: button, fire, pickup, water.
			var se = Add<SEManager>(sound, "_audioSource", seSource, "_clipList",
				List(new AudioClip("sound_button"), new AudioClip("sound_fire"), new AudioClip("sound_pickup"), new AudioClip("sound_water")));
			var bgmObj = Obj("BGM", sound.transform);
			var bgmSource = bgmObj.AddComponent<AudioSource>();
			bgmSource.clip = new AudioClip("bgm_island");
			bgmSource.loop = true;
			// The BGM plays the island clip on a looping source of its own, under the sound
			// object.
			var bgm = Add<BGMManager>(bgmObj, "_audioSource", bgmSource);
			Add<SoundManager>(sound, "_managerSE", se, "_managerBGM", bgm);

			Obj("StaticTextManager", root.transform).AddComponent<StaticTextManager>();
			Obj("ItemCSVLoader", root.transform).AddComponent<ItemCSVLoader>();
			Obj("EventSystem", root.transform).AddComponent<EventSystem>();
			Add<GalleryImageOpener>(Obj("GalleryImageOpener", root.transform), "_galleryImageList", Assets.Gallery);

			foreach (var c in new Component[] { bagHandler, findRecipe, dayTimer, nextDay, hungry, craft, visible, pause })
			{
				// Each component is registered under its runtime type name; for example, the
				// DayTimer object's PauseTimer becomes "PauseTimer", which MakeEventMachinery
				// reads. The eight types here are distinct, so none overwrites another.
				Named[c.GetType().Name] = c;
			}
		}
	}
}
