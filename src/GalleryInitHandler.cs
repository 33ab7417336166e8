/*
 * On Start, clears the saved new-gallery flag by saving false.
 */
using UnityEngine;

public class GalleryInitHandler : MonoBehaviour
{
	
	void Start ()
	{
		ES2.Save (false, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_GALLERY_NEW);
	}

}
