/*
 * Handles a tap on an item row in the pond selection list. It records the item and its index in
 * the shared ItemInfoKeeper, opens the item view window and passes the choice to the pond event
 * through selectItem. All four setters must be filled before a tap, and the ItemInfo setter also
 * refreshes the eat label.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * ItemScrollViewにのっているボタンで選択したときにItemInfoを開くやつ
 * 2020/06/15
*/
public class IntoPondInfoViewButton : MonoBehaviour
{
    [SerializeField]
    Image _eatLabel;

    MaterialItemInfo _itemInfo;

    IntoPondBaseEventHandler _intoPondEvent;

    ItemInfoKeeper _infoKeeper;

    GameObject _itemViewWindow;

    //現在例に入ってるインデックス
    int _index;

    public MaterialItemInfo ItemInfo
    {
        set
        {
            _itemInfo = value;
            changeShowEatLabel();
        }
    }

    public IntoPondBaseEventHandler IntoPondEvent
    {
        set { _intoPondEvent = value; }
    }

    public ItemInfoKeeper InfoKeeper
    {
        set { _infoKeeper = value; }
    }

    public GameObject ItemViewWindow
    {
        set { _itemViewWindow = value; }
    }

    public int Index
    {
        set { _index = value; }
    }

    void Awake()
    {
    }

    /// <summary>
    ///セットされたアイテムのInfoをUIに表示するystemに設定。
    /// </summary>
    public void touchIntoPondItemButton()
    {
        // Rows without a pond event ignore taps and leave the keeper untouched.
        if (_intoPondEvent == null)
        {
            return;
        }

        //情報キーパーにアイテムと番号をセット
        _infoKeeper.ItemInfo = _itemInfo;
        _infoKeeper.ItemIndex = _index;

        //itemInfoViewを有効にする
        _itemViewWindow.SetActive(true);

        //選択
        _intoPondEvent.selectItem(_itemInfo, _index);
    }

    /// <summary>
    /// 食べるラベルを変更
    /// </summary>
    void changeShowEatLabel()
    {
        //食料の場合
        HealItemInfo healItem = _itemInfo.GetComponent<HealItemInfo>();
        // The label is shown only for items that carry a HealItemInfo component.
        if (healItem != null)
        {
            _eatLabel.gameObject.SetActive(true);
        }
        else
        {
            _eatLabel.gameObject.SetActive(false);
        }
    }
}
