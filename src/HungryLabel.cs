/*
 * Shows a hunger warning image only while the hunger percentage is at or below HUNGRY_DANGER, and
 * raises it by SPACE_UP above its starting local position whenever the event button's image is
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class HungryLabel : MonoBehaviour
{

	[SerializeField]
	private Image _eventButtonImage;

	[SerializeField]
	private Animator _animator;

	private Vector3 _basePos;
	private Image _hungryImage;

	private float SPACE_UP = 200f;


	void Awake ()
	{
		this._basePos = this.transform.localPosition;
		this._animator.Play ("HungryLabelAnimation");
		this._hungryImage = this.GetComponent<Image> ();
	}

	void Update()
	{
		HungryUpdator updator = AllDataAccessor.Instance.getHungry ();

		// Only the Image is disabled, so the animation started in Awake keeps running and the
		// position is left as it was.
		if (updator.getHungryPercent () > ConstData.HUNGRY_DANGER) {
			this._hungryImage.enabled = false;
			return;
		}

		this._hungryImage.enabled = true;

		float up = 0f;
		if (this._eventButtonImage.enabled) {
			up = this.SPACE_UP;
		}

		this.transform.localPosition = new Vector3(
			this._basePos.x,
			this._basePos.y + up,
			this._basePos.z
		);
	}

}
