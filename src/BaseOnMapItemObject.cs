/*
 * Shows one pick-up item on the map and collects it in two steps: Update latches a flag when a tap
 * starts inside the item's radius, and the next trigger entry adds the item to the bag. A full bag
 * clears the latch and shows the full-bag window, so the item must be tapped again. Subclasses
 * react to each entry through triggerEnter, which receives the latch value. After a pickup the
 * sprite and collider are disabled, and the name label rises while it fades out. The object then
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// オフマップで表示されるアイテムの基底クラス
public abstract class BaseOnMapItemObject : MonoBehaviour {


	/// <summary>
	/// The name label stays fully visible for 0.5 s and then fades over 0.2 s, so the whole effect
	/// lasts 0.7 s.
	/// </summary>
	static float TIME_ITEMNAME_VIEW = 0.5f;
	static float TIME_ITEMNAME_DELETE = 0.2f;

	[SerializeField]
	private CircleCollider2D _circle;
	[SerializeField]
	private	Text _itemNameText;

	[SerializeField]
	private	SpriteRenderer _itemImage;
	private bool _isTouch;

	/// <summary>
	/// Set only by setInitData, which must run before any trigger entry because the pickup looks up
	/// the bag index by this item's name.
	/// </summary>
	private	MaterialItemInfo _itemInfo;

	/// <summary>
	/// The latch never clears here, so one tap is enough even if the player reaches the item many
	/// frames later.
	/// </summary>
	void Update () {
		if (!_isTouch) {
			if (isTouchItem ()) {
				_isTouch = true;
			}
		}
	}

	public void setInitData(MaterialItemInfo info, float radius, Vector2 scale) {
		_itemInfo = info;
		// isTouchItem also uses this radius as the tap hit range.
		_circle.radius = radius;
		_itemImage.transform.localScale = scale;
		_itemNameText.text = info.Name;
		_itemImage.sprite = info.Image;
	}

	protected abstract void triggerEnter (bool touch);

	/// <summary>
	/// OnTriggerEnter2D fires only when a collider first enters. A tap made while something already
	/// overlaps the item has no effect until the next entry.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col) {
		AllDataAccessor allData = AllDataAccessor.Instance;
		ItemBagDataHandler bag = allData.getBagHandler ();
		if (bag.isFull()){
			_isTouch = false;
			bag.viewFullWindow ();
			return;
		}
		// The hook runs before the bag is changed, and it also runs when the item was not tapped,
		// with touch false.
		triggerEnter (_isTouch);
		if (_isTouch) {
			// Exactly one unit is added at the index found by name in the full item list.
			int itemIndex = allData.getAllItemList ().searchItemIndex (_itemInfo.Name);
			bag.addItem (itemIndex, 1);
			_itemImage.enabled = false;
			_circle.enabled = false;
			_itemNameText.gameObject.SetActive (true);
			// The coroutines are started by name, so renaming either method stops its effect
			// without a compile error.
			StartCoroutine ("itemNameMoveCoroutine");
			StartCoroutine ("itemNameAlphaCoroutine");
		}
	}

	/// <summary>
	/// The label rises at 50 units per second for 0.7 s, about 35 units in total. This loop only
	/// ends the movement; the alpha coroutine destroys the object.
	/// </summary>
	private IEnumerator itemNameMoveCoroutine() {
		float moveValue  = 50.0f;
		float spendTime = 0.0f;
		while (true) {
			Vector2 pos = _itemNameText.transform.localPosition;
			pos.y += Time.deltaTime * moveValue;
			_itemNameText.transform.localPosition = pos;
			spendTime += Time.deltaTime;
			if (spendTime >= TIME_ITEMNAME_VIEW + TIME_ITEMNAME_DELETE) {
				break;
			}
			yield return null;
		}
	}

	private	IEnumerator itemNameAlphaCoroutine() {
		yield return new WaitForSeconds (TIME_ITEMNAME_VIEW);
		Color txtColor = _itemNameText.color;
		float alpha = _itemNameText.color.a;
		while (true) {
			// The fade rate is 1 / 0.2 = 5 per second, so a label at alpha 1 reaches 0 in 0.2 s.
			// Clamping keeps the value at exactly 0 for the destroy check.
			alpha -= Time.deltaTime * (1.0f / TIME_ITEMNAME_DELETE);
			alpha = Mathf.Clamp (alpha, 0.0f, 1.0f);
			_itemNameText.color = new Color (txtColor.r, txtColor.g, txtColor.b, alpha);
			if (alpha <= 0.0f) {
				DestroyObject(gameObject);
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Only the first frame of a touch counts, and touches over UI are ignored. The hit test is the
	/// distance from this object's position to the touch point in world space.
	/// </summary>
	private bool isTouchItem() {
		TouchInfo info = TouchUtility.GetTouch ();
		if (info == TouchInfo.Began) {
			Vector3 pos = TouchUtility.GetTouchPosition ();
			if (TouchUtility.isTouchUI (pos)) {
				return false;
			}
			Vector2 worldPos = Display.Instance.changeScreenToWorldPosition (pos);
			float rad = _circle.radius;
			float dis = Vector2.Distance (transform.position, worldPos);
			if (rad >= dis) {
				return true;
			}
		}
		return false;
	}
}
