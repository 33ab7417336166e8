/*
 * On every enable, makes the button interactable if the saved free-open flag is true; a false flag
 * leaves its state unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalallyButtonOpener : MonoBehaviour
{

	[SerializeField]
	private Button _button;

	void OnEnable ()
	{
		bool free = ES2.Load<bool> (DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);

		if (free) {
			this._button.interactable = true;
		}
	}
}
