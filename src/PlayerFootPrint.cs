/*
 * A footprint that fades from opaque to invisible over 2 s and then destroys itself. Its z
 * rotation is set from the walk angle.
 */
using UnityEngine;

public class PlayerFootPrint : MonoBehaviour {
	[SerializeField]
	private SpriteRenderer _footPrintImage;
	private static float TIME_DELETE = 2.0f;
	private float _alpha = 1.0f;

	public void changeFootAngle(float angle) {
		Vector3 rot = transform.localEulerAngles;
		rot.z = angle;
		transform.localEulerAngles = rot;
	}

	void Update () {
		// Alpha drops by deltaTime / 2 each frame, so it reaches 0.5 after 1 s and 0 after 2 s.
		_alpha -= Time.deltaTime / TIME_DELETE;
		_alpha = Mathf.Clamp (_alpha, 0.0f, 1.0f);
		Color color = _footPrintImage.color;
		color.a = _alpha;
		_footPrintImage.color = color;
		if (_alpha <= 0.0f) {
			DestroyObject (gameObject);
		}
	}
}
