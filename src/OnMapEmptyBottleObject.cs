/*
 * Makes an empty bottle collectable once per mode and scene. Its flag is saved under a key built
 * from both of them. The flag is created as false on first load, set true on pickup, and a true
 * flag removes the bottle at start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnMapEmptyBottleObject : BaseOnMapItemObject {

	void Start() {
		string data = getBottleKey ();
		if (ES2.Exists (data)) {
			bool isTouch = ES2.Load<bool> (data);
			if (isTouch) {
				DestroyObject (gameObject);
			}
		} else {
			ES2.Save<bool> (false, data);
		}
	}

	protected override void triggerEnter (bool touch) {
		if (touch) {
			SoundManager.Instance.ManagerSE.playSoundEffect ("sound_pickup");
			// ES2で、空き瓶発見フラグを変える
			string data = getBottleKey ();
			ES2.Save<bool> (true, data);
		}
	}


	/// <summary>
	/// Start and triggerEnter must build the same key. The active scene name makes one key per
	/// scene.
	/// </summary>
	private string getBottleKey() {
		ModeGetter modeAdd = AllDataAccessor.Instance.getMode();
		string mode = modeAdd.addModeInfo (DataKey.DATAKEY_ITEM_INFO, modeAdd.getMode ());
		string scene = SceneManager.GetActiveScene().name;
		return mode + DataKey.TAG_EMPTY_BOTTLE + scene;
	}

}
