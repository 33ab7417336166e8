/*
 * Button handlers that move the item held by the keeper between the bag and the item box, carrying
 * its durability with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxHandleButton : MonoBehaviour
{
    /// <summary>
    /// アイテム情報を持たせてるオブジェクト
    /// </summary>
    [SerializeField]
    private ItemInfoKeeper _itemKeeper;

    /// <summary>
    /// アイテムデータの先制ハンドラ
    /// </summary>
    [SerializeField]
    private ItemBoxDataHandler _itemBox;

    /// <summary>
    /// ページマネージャー
    /// </summary>
    [SerializeField]
    private ItemBoxPageManager _pageManager;

    /// <summary>
    /// アイテム預けるボタンを押した
    /// </summary>
    public void clickItemDepositButton()
    {
        // The master-list index is looked up by the item's name. The box receives the item first,
        // then the bag removes it from the slot the keeper recorded.
        int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_itemKeeper.ItemInfo.Name);
        int durable = _itemKeeper.Durable;
        _itemBox.addItem(itemIndex, durable);
        AllDataAccessor.Instance.getBagHandler().removeItemByPlace(itemIndex, _itemKeeper.ItemIndex, true, false);
    }

    /// <summary>
    /// アイテムを出すボタンを押した
    /// </summary>
    public void clickItemPullOutButton()
    {
        int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_itemKeeper.ItemInfo.Name);
        int durable = _itemKeeper.Durable;
        AllDataAccessor.Instance.getBagHandler().addItem(itemIndex, durable);
        // The keeper's index is the slot on the shown page, so the page offset turns it into a box
        // index: slot 3 on page 2 becomes 3 + 16 = 19.
        int index = _itemKeeper.ItemIndex + 16 * (_pageManager.Page - 1);
        _itemBox.removeItemByPlace(itemIndex, index, true, false);
    }
}
