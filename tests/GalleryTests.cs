// The gallery.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the gallery: images opened by places visited and by an ending, the new label on the
/// title, the tutorial shown once, the enlarged view, and paging nine slots at a time. Open flags
/// are a saved bool list indexed by image. Tests either save that list or start survival, reboot
/// and read it back.
/// </summary>
public class GalleryTests : GameTest
{
	static string EventKey(string tag) { return DataKey.DATAKEY_EVENT_INFO + tag; }

	void OpenGallery()
	{
		Assert.True(Game.Click("GalleryButton"));
		WaitUntil(() => Game.SceneName == "GalleryScene" && !FadeManager.Instance.isFading);
	}

	[Fact]
	public void VisitedPlacesOpenTheirImagesWhichTheGalleryShowsEnlarged()
	{
		// With free open saved, starting survival is expected to open the first two images, and
		// the reboot shows the new label on the title.
		ES2.Save(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);
		StartSurvival();
		Game.Boot(SaveDir);
		Assert.True(Shows("GalleryNewLabel"));
		Assert.Equal(new[] { true, true, false }, ES2.LoadList<bool>(EventKey(DataKey.TAG_EVENT_GALLERY)).Take(3));

		OpenGallery();
		Assert.True(Shows("GalleryTutorialWindow"));
		Game.Click("GalleryTutorialClose");
		// Closing the tutorial clears the new flag, which is why the label is gone on the return
		// to the title.
		Assert.False(ES2.Load<bool>(EventKey(DataKey.TAG_EVENT_GALLERY_NEW)));
		var slots = Enumerable.Range(0, 9).Select(i => Game.Find("GallerySlot" + i).transform.Find("GalleryButton").GetComponent<Button>()).ToList();
		Assert.True(slots[0].interactable && slots[1].interactable);
		Assert.False(slots[2].interactable);
		// A closed slot is not interactable and has no sprite.
		Assert.Null(slots[2].GetComponent<Image>().sprite);

		// Slot 1 opens gallery2 with its title, and the slot grid hides while the enlarged view
		// shows.
		slots[1].Press();
		Assert.Equal("篝火", Game.Find("EnlargedTitle").GetComponent<Text>().text);
		Assert.Equal("gallery2", Game.Find("EnlargedImage").GetComponent<Image>().sprite.name);
		Assert.False(Shows("GallerySlot0"));
		Game.Click("EnlargedCloseButton");
		Assert.True(Shows("GallerySlot0"));

		Game.Click("BackButton");
		WaitUntil(() => Game.SceneName == "TitleScene" && !FadeManager.Instance.isFading);
		Assert.False(Shows("GalleryNewLabel"));
		OpenGallery();
		Assert.False(Shows("GalleryTutorialWindow"));
	}

	[Fact]
	public void PagesMoveNineAtATimeAndStopAtTheEnds()
	{
		ES2.Save(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);
		var all = Enumerable.Repeat(true, Assets.Gallery.getSpriteCount()).ToList();
		ES2.Save<bool>(all, EventKey(DataKey.TAG_EVENT_GALLERY));
		Game.Boot(SaveDir);
		OpenGallery();
		// Prev on the first page and Next on the last are expected to fail.
		Assert.False(Game.Click("PrevButton"));
		Assert.True(Game.Click("NextButton"));
		Assert.Equal("2/2", Game.Find("PageText").GetComponent<Text>().text);
		Assert.False(Game.Click("NextButton"));
		var slot = Game.Find("GallerySlot2").transform.Find("GalleryButton").GetComponent<Button>();
		Assert.True(slot.interactable);
		// Slot 2 filled and slot 3 empty on page two put the last image at index 9 + 2 = 11.
		Assert.False(Game.Find("GallerySlot3").transform.Find("GalleryImage").gameObject.activeSelf);
		slot.Press();
		Assert.Equal("回忆", Game.Find("EnlargedTitle").GetComponent<Text>().text);
		Assert.Equal("岛上的日子真是难忘。", Game.Find("EnlargedDescription").GetComponent<Text>().text);
	}

	[Fact]
	public void TheTitleOpensTheClearPageOnceAnEndingIsSaved()
	{
		// No image is tied to the title scene, and the ending flag alone opens images 10 and 11 at
		// boot and sets the new flag.
		Assert.Empty(Assets.Gallery.getIndexList("TitleScene"));
		ES2.Save(true, EventKey(DataKey.TAG_EVENT_ROBOT_ENDING));
		Game.Boot(SaveDir);
		var open = ES2.LoadList<bool>(EventKey(DataKey.TAG_EVENT_GALLERY));
		Assert.True(open[10] && open[11]);
		Assert.True(ES2.Load<bool>(EventKey(DataKey.TAG_EVENT_GALLERY_NEW)));
	}
}
