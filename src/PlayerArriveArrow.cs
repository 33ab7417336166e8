/*
 * Places and shows or hides the arrow attached to the player that points to the destination.
 */
using UnityEngine;

// 目的地を指す、Playerくっついてる矢印
public class PlayerArriveArrow : MonoBehaviour {

	// 到着地点を指す矢印
	[SerializeField]
	private SpriteRenderer _arrow;

	// 到着地点を指す矢印の位置を変える
	public void changeArrowPosition(Vector3 pos) {
		// Only x and y follow the target, and the arrow keeps its own z for draw order.
		_arrow.transform.position = new Vector3 (pos.x, pos.y, _arrow.transform.position.z);
	}

	// 到着地点を指す矢印のvisibleを変える
	public void changeArrowVisible(bool visible) {
		_arrow.gameObject.SetActive (visible);
	}
}
