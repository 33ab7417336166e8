// TitleScene: survival and free start, the sound toggle, the gallery button and the opening movie.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Host.Build;

namespace Host
{
	public static class Title
	{
		[ScenePart("TitleScene")]
		static void Controls()
		{
			// The scene's own camera, tagged MainCamera so Camera.main finds it; Display uses
			// Camera.main when it has no camera set.
			var camera = Obj("Main Camera", null, 0, 0);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			var canvas = SceneCanvas;
			Image("TitleLogo", canvas, 0, 300, 800, 200, Sprite("title_logo"));

			var fader = Add<SceneFader>(Obj("SceneFader"), "_exitTime", 1f, "_enterTime", 1f);
			var movieObj = Obj("OpeningMovie");
			movieObj.AddComponent<VideoPlayer>();
			var video = movieObj.AddComponent<CheckVideoPlaying>();
			var movieTexture = Image("MovieTexture", canvas, 0, 0, Screen.width, Screen.height, Sprite("movie_opening")).gameObject;
			// The movie's full-screen image starts hidden; its size is the screen size when the
			// scene is built.
			movieTexture.SetActive(false);
			var movie = Add<MovieHandler>(movieObj, "_videoPlaying", video, "_videoClip", new VideoClip("opening", 5),
				"_movieTexture", movieTexture, "_audioSource", movieObj.AddComponent<AudioSource>(), "_movieTag", "Opening");
			// TitleStartButton holds the shared fader and the opening movie handler; the survival
			// and free buttons both call into this one object.
			var start = Add<TitleStartButton>(Obj("TitleStart"), "_sceneFader", fader, "_hdMovie", movie);

			Button("SurvivalButton", canvas, 0, 0, start, "clickSurvivalMode");
			var free = Button("FreeButton", canvas, 0, -100, start, "clickFreeMode");
			var freeText = Image("FreeTextImage", free.transform, 0, 0, 120, 40, Sprite("free_text"));
			// The label image is not a raycast target, so presses on it go to the free button
			// beneath.
			freeText.raycastTarget = false;
			Add<TitleFreeButton>(free.gameObject, "_button", free, "_freeDisableColor", new Color(0.5f, 0.5f, 0.5f, 1f), "_freeTextImage", freeText);

			// The sound toggle starts on, at the top right, 100 by 100.
			var sound = Toggle("SoundToggle", canvas, 800, 450, true, null, null, null, 100, 100);
			var offImage = Image("SoundOffImage", sound.transform, 0, 0, 100, 100, Sprite("sound_off"));
			offImage.raycastTarget = false;
			var soundHandler = Add<SoundButtonHandler>(sound.gameObject, "_offImage", offImage);
			// A persistent listener, so each change of the toggle calls clickSoundButton on its
			// handler.
			sound.onValueChanged.AddPersistentListener(soundHandler, "clickSoundButton");

			var gallery = Button("GalleryButton", canvas, 0, -200, fader, "changeScene", "GalleryScene");
			// The gallery button fades to GalleryScene through the same fader but starts not
			// interactable; GalallyButtonOpener is given the button.
			gallery.interactable = false;
			Add<GalallyButtonOpener>(gallery.gameObject, "_button", gallery);
			var newLabel = Image("GalleryNewLabel", gallery.transform, 60, 30, 60, 30, Sprite("new_label")).gameObject;
			Add<GalleryLabelViewer>(gallery.gameObject, "_label", newLabel);

			var review = Text("ReviewText", canvas, 0, -400, "", 600, 80);
			Add<StaticText>(review.gameObject, "_key", StaticTextKey.TEXTKEY.PLEASE_REVIEW, "_text", review);
		}
	}
}
