/*
 * Adds the item held by the info keeper to the bag, or opens the bag-full window when the bag is
 * full.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugItemGetButton : MonoBehaviour {

	[SerializeField]
	private ItemInfoKeeper _infoKeeper;

	[SerializeField]
	private GameObject _bagFullWindow;

	public void getItem() {
		//カバンが満杯ならリターン
		var handler = AllDataAccessor.Instance.getBagHandler ();
		if (handler == null) {
			return;
		}
		if (handler.isFull ()) {
			_bagFullWindow.SetActive (true);
			return;
		}
		//アイテムのインデックス取得
		var itemList = AllDataAccessor.Instance.getAllItemList ();
		if (itemList == null) {
			return;
		}
		int index = itemList.searchItemIndex (_infoKeeper.ItemInfo.Name);
		// -999 means the item's name was not found in the item list.
		if (index == -999) {
			return;
		}
		//追加アイテムの強さ求める
		int durable = 1;
		var di = _infoKeeper.ItemInfo.GetComponent<DurableItemInfo> ();
		if (di != null) {
			// Integer Random.Range excludes its maximum, so the +1 lets MaxDurable be chosen; for
			// example, 3..5 yields 3, 4 or 5.
			durable = Random.Range (di.MinDurable, di.MaxDurable + 1);
		}
		//カバン操作
		handler.addItem (index, durable);
	}

}
