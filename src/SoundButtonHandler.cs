/*
 * Keeps a sound toggle, its off image and the saved master volume in step: a saved value of 0 or
 * more means on. Clicking saves 0 for on or -80 for off and passes that value to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonHandler : MonoBehaviour
{

	[SerializeField]
	private Image _offImage;

	private Toggle _toggle;
	private float _volume;

	void Awake()
	{
		this._toggle = this.GetComponent<Toggle> ();
		this._volume = ES2.Load<float> (DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FLOAT_SOUND);

		if (this._volume >= 0f) {
			this._offImage.enabled = false;
			this._toggle.isOn = true;
		} else {
			this._offImage.enabled = true;
			this._toggle.isOn = false;
		}
	}

	public void clickSoundButton (bool change)
	{
		this._offImage.enabled = !this._toggle.isOn;
		// -80 is below 0, so Awake restores it as off the next time it loads.
		this._volume = this._toggle.isOn ? 0 : -80;

		ES2.Save (this._volume, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FLOAT_SOUND);
		SoundManager.Instance.SetMasterVolume (this._volume);
	}
}
