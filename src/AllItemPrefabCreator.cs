/*
 * When enabled, fills the content object with one instantiated prefab per entry in the shared item
 * list. Each entry that has a MaterialItemInfo is handed to the data setter; other entries leave
 * their prefab unfilled.
 */
using UnityEngine;

public class AllItemPrefabCreator : MonoBehaviour {

	[SerializeField]
	private GameObject _content;

	[SerializeField]
	private GameObject _prefab;

	[SerializeField]
	private ItemPrefabDataSetter _dataSetter;

	private void OnEnable () {
		createItemPrefabs ();
	}

	private void createItemPrefabs() {
		var allItem = AllDataAccessor.Instance.getAllItemList ();
		int count = allItem.getItemCount ();

		for (int i = 0; i < count; i++) {
			var prefab = Instantiate (_prefab, _content.transform);
			prefab.transform.position = Vector2.zero;
			prefab.transform.SetParent (_content.transform);
			var itemInfo = getItemInfo (i);
			if (!itemInfo) {
				continue;
			}
			// The final argument passes a durability of 1 for every listed item.
			_dataSetter.setInfoToPrefabData (i, prefab, itemInfo, 1);
		}
	}

	private MaterialItemInfo getItemInfo(int index) {
		var item = AllDataAccessor.Instance.getAllItemList ().searchItem(index);
		if (item == null) {
			return null;
		}
		var mii = item.GetComponent<MaterialItemInfo> ();
		if (!mii) {
			return null;
		}
		return mii;
	}
}
