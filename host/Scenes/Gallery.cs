// GalleryScene: nine slots a page, the enlarged view, the tutorial once, the way back to the title.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class Gallery
	{
		[ScenePart("GalleryScene")]
		static void Scene()
		{
			// The gallery builds its own camera and tags it MainCamera, so lookups by that tag
			// find it.
			var camera = Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			var canvas = SceneCanvas;
			var list = Assets.Gallery;

			Obj("GalleryInit").AddComponent<GalleryInitHandler>();
			Add<GalleryCSVLoader>(Obj("GalleryCSVLoader"), "_galleryImageList", list);

			var view = Obj("GalleryView", canvas);
			// The slot grid and the enlarged view are zero-sized holders under one parent; they
			// are swapped against each other, and the enlarged view starts hidden.
			var slotsRoot = UI("GalleryList", view.transform, 0, 0, 0, 0);
			var enlarged = UI("GalleryEnlarged", view.transform, 0, 0, 0, 0);
			var enlargedImage = Image("EnlargedImage", enlarged.transform, 0, 100, 800, 450, null);
			var title = Text("EnlargedTitle", enlarged.transform, 0, -200);
			var desc = Text("EnlargedDescription", enlarged.transform, 0, -300, "", 800, 120);
			enlarged.SetActive(false);
			// Closing the enlarged view calls changeVisibleObject here, which shows the slots and
			// hides the view; the VisibleObject on GalleryView holds the opposite pair.
			var back = Add<VisibleObject>(enlarged, "_visibleList", List(slotsRoot), "_invisibleList", List(enlarged));
			Button("EnlargedCloseButton", enlarged.transform, 800, 400, back, "changeVisibleObject");

			var updator = Add<GalleryUpdator>(view, "_galleryImageList", list, "_viewButton", enlargedImage,
				"_viewTitle", title, "_viewDesc", desc);
			Add<VisibleObject>(view, "_visibleList", List(enlarged), "_invisibleList", List(slotsRoot));
			var slots = new List<GameObject>();
			for (int i = 0; i < 9; i++)
			{
				// A 3 by 3 grid, 400 apart across and 250 apart down: slot 0 sits at (-400, 250),
				// slot 4 at (0, 0) and slot 8 at (400, -250).
				var slot = UI("GallerySlot" + i, slotsRoot.transform, -400 + (i % 3) * 400, 250 - (i / 3) * 250, 360, 220);
				// The frame ignores touches so they reach the button added over it.
				Image("GalleryImage", slot.transform, 0, 0, 360, 220, Sprite("gallery_frame")).raycastTarget = false;
				var button = Button("GalleryButton", slot.transform, 0, 0, null, null, null, 320, 180);
				// Each button keeps its slot index as _baseIndex and sends clickGallery to the one
				// shared updator.
				button.onClick.AddPersistentListener(Add<GalleryButton>(button.gameObject, "_galleryUpdator", updator, "_baseIndex", i), "clickGallery");
				slots.Add(slot);
			}
			// Slots are listed in index order, so entry i is the slot whose button holds i.
			Set(updator, "_galleriesList", slots);

			var pages = Obj("GalleryPages", canvas);
			var prev = Button("PrevButton", pages.transform, -800, 0);
			var next = Button("NextButton", pages.transform, 800, 0);
			prev.interactable = next.interactable = false;
			var pageManager = Add<GalleryPageManager>(pages, "_prevButton", prev, "_nextButton", next,
				"_pageText", Text("PageText", pages.transform, 0, -480), "_galleryImageList", list, "_galleryUpdator", updator);
			prev.onClick.AddPersistentListener(pageManager, "clickPrevButton");
			next.onClick.AddPersistentListener(pageManager, "clickNextButton");

			var fader = Add<SceneFader>(Obj("SceneFader"), "_sceneName", "TitleScene", "_exitTime", 1f, "_enterTime", 1f);
			// Going back returns to TitleScene with a one-second fade each way.
			Button("BackButton", canvas, -800, 450, fader, "changeScene");

			var tutorial = Window("GalleryTutorialWindow", canvas);
			var tutorialText = Text("GalleryTutorialText", tutorial.transform, 0, 0, "", 800, 120);
			Add<TutorialText>(tutorialText.gameObject, "_key", StaticTextKey.TUTORIAL_KEY.GALLERY, "_text", tutorialText);
			Places.CloseButton("GalleryTutorialClose", tutorial);
			Add<GalleryTutorialHandler>(Obj("GalleryTutorial"), "_tutorialWindow", tutorial);
		}
	}
}
