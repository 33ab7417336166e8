/*
 * Represents one trap item button, whose item, handler, info keeper, view window and bag slot
 * index arrive through write-only setters. Assigning ItemInfo shows the eat label when the item
 * has a HealItemInfo component. A touch passes the item and slot to the info keeper, opens the
 * view window and reports the choice to the trap handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapInfoViewButton : MonoBehaviour
{
    [SerializeField] private Image _eatLabel;
    private MaterialItemInfo _itemInfo;
    private TrapEventHandler _trapEvent;
    private ItemInfoKeeper _infoKeeper;
    private GameObject _itemViewWindow;
    private int _index;

    public MaterialItemInfo ItemInfo
    {
        set
        {
            _itemInfo = value;
            changeShowEatLabel();
        }
    }

    public TrapEventHandler TrapEvent
    {
        set { _trapEvent = value; }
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

    private void Awake()
    {

    }

    public void touchTrapButton()
    {
        // Without a handler, the touch does nothing.
        if(_trapEvent == null)
        {
            return;
        }
        _infoKeeper.ItemInfo = _itemInfo;
        _infoKeeper.ItemIndex = _index;
        _itemViewWindow.SetActive(true);
        _trapEvent.selectTrap(_itemInfo, _index);
    }

    private void changeShowEatLabel()
    {
        HealItemInfo healInfo = _itemInfo.GetComponent<HealItemInfo>();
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
