/*
 * Handles the eat and delete buttons in the item detail window. Both resolve the item's list index
 * from its name and remove the bag entry at the position stored in the shared ItemInfoKeeper.
 * Important items are left in place by the bag handler, and items with a replacement are swapped.
 */
using UnityEngine;

public class ItemHandleButton : MonoBehaviour {

    [SerializeField]
    private ItemInfoKeeper _itemKeeper;

    [SerializeField]
    private HungryUpdator _hungry;

    /// <summary>
    /// アイテムを食べるボタン
    /// </summary>
    public void clickItemEatButton()
    {
        string name = _itemKeeper.ItemInfo.Name;
        //引数インデックスのアイテムの体力が付くかを調べる
        HealItemInfo healInfo = _itemKeeper.ItemInfo.GetComponent<HealItemInfo>();
        if(healInfo == null)
        {
            return;
        }

        //体力回復
        _hungry.addHungry(healInfo.HealValue, true);

        //削除処理
        int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(name);
        AllDataAccessor.Instance.getBagHandler().removeItemByPlace(itemIndex, _itemKeeper.ItemIndex, false, true);
    }

    /// <summary>
    /// アイテムを削除するボタン
    /// </summary>
    public void clickItemDeleteButton()
    {
        string name = _itemKeeper.ItemInfo.Name;
        //削除処理
        int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(name);
        AllDataAccessor.Instance.getBagHandler().removeItemByPlace(itemIndex, _itemKeeper.ItemIndex, false, true);
    }
}
