/*
 * Switches the hunger meter between its default and danger sprites, and shows or hides a looping
 * alert, based on the hunger percentage and the limit flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class HungryMetor : MonoBehaviour
{

	[SerializeField]
	private HungryUpdator _hungryUpdator;

	[SerializeField]
	private Image _metorImage;

	[SerializeField]
	private Sprite _defaultMetor;

	[SerializeField]
	private Sprite _dangerMetor;

	[SerializeField]
	private Animator _hungryAlert;

	/// <summary>
	/// True while the default look is shown; sprites and the animator change only when this flips,
	/// so they are not reset every frame.
	/// </summary>
	private bool _state = true;

	void Update ()
	{
		float per = this._hungryUpdator.getHungryPercent ();
		bool limit = this._hungryUpdator.isHungryLimit ();

		// A value exactly at HUNGRY_DANGER, or a reached limit, counts as danger.
		if (per > ConstData.HUNGRY_DANGER && !limit) {
			
			if (!this._state) {
				this._metorImage.sprite = this._defaultMetor;
				this._hungryAlert.gameObject.SetActive (false);
				this._hungryAlert.StopPlayback ();

				this._state = true;
			}
		} else {
			if (this._state) {
				this._metorImage.sprite = this._dangerMetor;
				this._hungryAlert.gameObject.SetActive (true);
				this._hungryAlert.Play ("HungryAlertAnimation");

				this._state = false;
			}
		}
	}
}
