/*
 * Fills one debug item row. It sets the name, shows the heal percentage or hides that text when
 * the item has no HealItemInfo, and connects the row's DebugItemInfoViewButton to the shared
 * detail texts, image, keeper and toggle group.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugItemDataSetter : ItemPrefabDataSetter {

	[SerializeField]
	private ItemInfoKeeper _infoKeeper;
	[SerializeField]
	private Text _nameText;
	[SerializeField]
	private Text _descText;
	[SerializeField]
	private Image _itemImage;
	[SerializeField]
	private ToggleGroup _group;

    	public override void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1) {
		// The row prefab must have ItemNameText and HealValueText children and a
		// DebugItemInfoViewButton.
		var nameText = prefab.transform.Find ("ItemNameText").GetComponent<Text> ();
		nameText.text = info.Name;

		var healText = prefab.transform.Find ("HealValueText").GetComponent<Text> ();
		HealItemInfo healInfo = info.GetComponent<HealItemInfo> ();
		if (healInfo != null) {
			// For example, a HealValue of 30 shows 30%回復.
			healText.text = healInfo.HealValue + "%回復";
		} else {
			healText.gameObject.SetActive (false);
		}

		var script = prefab.GetComponent<DebugItemInfoViewButton> ();
		script.ItemInfo = info;
		script.NameText = _nameText;
		script.DescText = _descText;
		script.ItemImage = _itemImage;
		script.InfoKeeper = _infoKeeper;
		script.Group = _group;
	}
}
