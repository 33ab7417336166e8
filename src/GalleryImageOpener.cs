using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the gallery images of each scene that loads: the images of the scene's group in the
/// GalleryImageList (at the title, the "Clear" group once an ending is saved) get their flag set,
/// at index - 1 as GalleryUpdator reads it, and the gallery's "new" flag is set when an image
/// opens for the first time.
/// </summary>
public class GalleryImageOpener : MonoBehaviour
{
	[SerializeField]
	private GalleryImageList _galleryImageList;

	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		List<int> indexList = _galleryImageList.getIndexList(scene.name);
		string key = DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_GALLERY;
		List<bool> openList = ES2.LoadList<bool>(key);
		bool isNew = false;
		for (int i = 0; i < indexList.Count; i++)
		{
			if (!openList[indexList[i] - 1])
			{
				openList[indexList[i] - 1] = true;
				isNew = true;
			}
		}
		if (isNew)
		{
			ES2.Save(openList, key);
			ES2.Save(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_GALLERY_NEW);
		}
	}
}
