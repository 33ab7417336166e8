/*
 * Prepares item buttons for choosing a trap. updateButtonState enables a button only for items
 * whose name contains the localized trap text. setInfoToPrefabData gives the prefab its image and
 * hands its TrapInfoViewButton the item, index, info keeper, view window and the manager's
 * SelectTrap.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapButtonDataSetter : ItemPrefabDataSetter {

    //-------------
    //--フィールド--
    //-------------
	[SerializeField]
	private TrapEventManager _mEvent;
	[SerializeField]
	private ItemInfoKeeper _infoKeeper;
    [SerializeField]
    private GameObject _itemViewWindow;

	/// <summary>
	/// プレハブのデータを変更するメソッド
	/// </summary>
	/// <param name="prefab">プレハブ</param>
	public override void updateButtonState(GameObject prefab, MaterialItemInfo info)
	{
		Button button = prefab.GetComponent<Button>();
		string trap = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.TRAP);
 		// A null item, or a name without the trap text, leaves the button non-interactable.
 		if (info != null && info.Name.Contains(trap)) 
        {
			button.interactable = true;
		} 
        else 
        {
			button.interactable = false;
		}
	}

	/// <summary>
	/// プレハブに情報を入力するメソッド
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="prefab">プレハブ</param>
	/// <param name="info">情報</param>
	/// <param name="durable">耐久値</param>
	public override void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1)
	{
		Image image = prefab.transform.Find("ItemImage").GetComponent<Image>();
		TrapInfoViewButton viewButton = prefab.GetComponent<TrapInfoViewButton>();

		changeFrameSize(image, info.Image);

		image.sprite = info.Image;
		viewButton.ItemInfo = info;
		viewButton.InfoKeeper = _infoKeeper;
        viewButton.ItemViewWindow = _itemViewWindow;
        viewButton.Index = index;
		viewButton.TrapEvent = _mEvent.SelectTrap;
		// Alpha is forced to 1, so the image is fully visible whatever alpha the prefab had.
		Color c = image.color;
		c.a = 1;
		image.color = c;
	}
}
