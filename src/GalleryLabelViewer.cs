/*
 * On Start, shows the label only when the saved new-gallery flag is true and hides it otherwise.
 */
using UnityEngine;

public class GalleryLabelViewer : MonoBehaviour
{

	[SerializeField]
	private GameObject _label;

	// Use this for initialization
	void Start ()
	{
		bool isNew = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_GALLERY_NEW);
		this._label.SetActive (isNew);
	}

}
