/*
 * On a tapped pickup, plays the pickup sound and saves false to the event flag for the rod's
 * appearance.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnMapRodObject : BaseOnMapItemObject  {
	protected override void triggerEnter (bool touch) {
		if (touch) {
			SoundManager.Instance.ManagerSE.playSoundEffect ("sound_pickup");
			// ES2で、釣竿発見フラグを変える
			bool isRode = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_ROD);
			ES2.Save<bool> (false, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_ROD);
		}
	}
}
