/*
 * On a tapped pickup, plays the pickup sound and clears this disk's entry in the saved
 * disk-appearance flag list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnMapDiskObject : BaseOnMapItemObject {
	private int _onMapItemIndex;
	public int OnMapItemIndex {
		set {
			_onMapItemIndex = value;
		}
	}

	protected override void triggerEnter (bool touch) {
		if (touch) {
			SoundManager.Instance.ManagerSE.playSoundEffect ("sound_pickup");
			// ES2で、ディスク発見フラグを変える
			List<bool> list = ES2.LoadList<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_DISK);
			// The index must be inside the saved list, or the assignment throws.
			list [_onMapItemIndex] = false;
			ES2.Save<bool> (list, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_DISK);
		}
	}
}
