/*
 * Button placed on each bag slot. ItemBagDataSetter fills its fields, and a click copies the item,
 * its durability and its bag position into the shared ItemInfoKeeper. It then opens the detail
 * window and hides the bag window, so the detail window reads the values in its OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoViewButton : MonoBehaviour {

    [SerializeField]
    private MaterialItemInfo _itemInfo;

    /// <summary>
    /// アイテム詳細ウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject _viewWindow;

    /// <summary>
    /// アイテム一覧（バッグ）ウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject _bagWindow;

    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    /// <summary>
    /// エネルギー表示
    /// </summary>
    [SerializeField]
    private Image _eatLabel;

    [SerializeField]
    private int _index;

    [SerializeField]
    private int _durable = 1;

    /// <summary>
    /// Setting the item also refreshes the eat label right away, so the value must not be null
    /// while an eat label is assigned.
    /// </summary>
    public MaterialItemInfo ItemInfo
    {
        set
        {
            _itemInfo = value;
            //食べれるのモノならば食べるラベル表示
            changeShowEatLabel();
        }
    }

    public GameObject ViewWindow
    {
        set
        {
           _viewWindow = value;
        }
    }

    public GameObject BagWindow
    {
        set
        {
            _bagWindow = value;
        }
    }

    public ItemInfoKeeper InfoKeeper
    {
        set
        {
            _infoKeeper = value;
        }
    }

    public int Durable
    {
        set
        {
            _durable = value;
        }
    }

    public int Index
    {
        set
        {
            _index = value;
        }
    }
    /// <summary>
    /// アイテム情報ウィンドウを表示するボタン
    /// </summary>
    public void clickViewButton()
    {
        // Uses Unity's object test, so an empty or destroyed item does nothing.
        if(_itemInfo == false)
        {
            return;
        }
        // The keeper is filled before the window is activated, because the window's OnEnable
        // handlers read it immediately.
        _infoKeeper.ItemInfo = _itemInfo;
        _infoKeeper.Durable = _durable;
        _infoKeeper.ItemIndex = _index;
        _viewWindow.SetActive(true);

        if (_bagWindow)
        {
            _bagWindow.SetActive(false);
        }
    }

    /// <summary>
    /// 食べるアイテム表示の場合に食べるラベルを表示します
    /// </summary>
    private void changeShowEatLabel()
    {
        if (_eatLabel == null)
        {
            return;
        }

        // Only a HealItemInfo component decides whether the item counts as edible.
        HealItemInfo healInfo = _itemInfo.GetComponent<HealItemInfo>();
        //食べれるモノの場合はラベル表示
        if (healInfo != null)
        {
            _eatLabel.gameObject.SetActive(true);
        }
        else
        {
            _eatLabel.gameObject.SetActive(false);
        }
    }
}
