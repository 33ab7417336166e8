/*
 * Runs the trap event steps for one trap spot and picks each branch by EventNumber. decisionEvent
 * answers yes/no questions: whether a trap is set, whether traps are in the bag, whether the trap
 * is due, whether something was caught, and whether the bag is full. executeEvent performs the
 * steps that place a trap, clear it, hand over meat and reset the visuals. Persistent state, day
 * and meat live in TrapEventManager and are keyed by this handler, while _selectMeat and
 * _trapSuccess carry results from decision steps to later execute steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapEventHandler : BaseEventHandler
{
    [SerializeField] private MaterialItemInfo _trapSmallInfo;
    [SerializeField] private MaterialItemInfo _trapBigInfo;
    [SerializeField] private TrapCloseImage _trapSmall;
    [SerializeField] private TrapCloseImage _trapBig;
    [SerializeField] private TrapSelector _trapSelector;
    [SerializeField] private TrapEventManager _mEvent;
    [SerializeField] private GameObject _selectWindow;
    [SerializeField] private GameObject _getWindow;
    [SerializeField] private ItemInfoKeeper _infoKeeper;
    private MaterialItemInfo _selectTrap;
    private int _selectIndex;
    private MaterialItemInfo _selectMeat = null;
    /// <summary>
    /// Written by executeEvent and returned unchanged by getExecuteEndAfterState, so that call must
    /// come after the matching executeEvent.
    /// </summary>
    private EventEndState _eventEndState = EventEndState.EVENT_YES;
    private bool _trapSuccess = true;

    private void Start()
    {
        // Restores the scene from saved data: state 1 shows the small trap and state 2 the big
        // one, and a trap whose set day is before today is shown closed. A saved meat index above
        // zero is reloaded into _selectMeat.
        int state = _mEvent.getTrapState(this);
        int day = _mEvent.getTrapDay(this);
        int playDay = AllDataAccessor.Instance.getDayTimer().getSpendDay(true);
        Debug.Log("トラップ:" + day + " 経過:" + playDay);
        if (state == 1)
        {
            _trapSmall.gameObject.SetActive(true);
            if (day < playDay)
            {
                _trapSmall.changeClose();
            }
        }
        else if (state == 2)
        {
            _trapBig.gameObject.SetActive(true);
            if (day < playDay)
            {
                _trapBig.changeClose();
            }
        }
        int meatIndex = _mEvent.getTrapMeat(this);
        if (meatIndex > 0)
        {
            GameObject meat = AllDataAccessor.Instance.getAllItemList().searchItem(meatIndex);
            _selectMeat = meat.GetComponent<MaterialItemInfo>();
        }
    }

    public override bool decisionEvent(EventInfoKeeper info)
    {
        if (info.EventNumber == 1)
        {
            int state = _mEvent.getTrapState(this);
            Debug.Log("1 trapstate:" + state);
            if (state > 0)
            {
                return true;
            }
        }
        if (info.EventNumber == 3)
        {
            int small = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_trapSmallInfo.Name);
            int big = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_trapBigInfo.Name);
            int sNum = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(small);
            int bNum = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(big);
            Debug.Log("3 sNum:" + sNum + " bNum:" + bNum);
            if (sNum > 0 || bNum > 0)
            {
                return true;
            }
        }
        // Example with a trap set on day 4: on day 4 this returns true; on day 5 it returns false
        // with _trapSuccess still true; from day 6 on it returns false and marks the trap as
        // failed for event 9.
        if (info.EventNumber == 7)
        {
            int playDay = AllDataAccessor.Instance.getDayTimer().getSpendDay(true);
            int day = _mEvent.getTrapDay(this);
            _trapSuccess = true;
            Debug.Log("7 sDay:" + playDay + " trapDay:" + day);
            if(playDay == day)
            {
                return true;
            }else if(playDay > day+1)
            {
                _trapSuccess = false;
            }
        }
        // A meat already caught is reused. Otherwise a catch is rolled with the trap state as the
        // kind, and only a catch on a trap not marked failed is stored and persisted.
        if (info.EventNumber == 9)
        {
            if (_selectMeat != null)
            {
                _infoKeeper.ItemInfo = _selectMeat;
                return true;
            }
            int state = _mEvent.getTrapState(this);
            int catchIndex = _trapSelector.trapSuccess(state);
            if (catchIndex >= 0 )
            {
                if (_trapSuccess)
                {
                    _selectMeat = _trapSelector.getMeat(catchIndex, state);
                    _infoKeeper.ItemInfo = _selectMeat;
                    int meatIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_selectMeat.Name);
                    _mEvent.updateTrapMeat(this, meatIndex);
                    return true;
                }
            }
            // Reached on a failed roll or a failed trap: the trap is cleared to state 0 with day
            // -1, and the step answers false.
            _mEvent.updateTrapList(this, 0, -1);
        }
        if (info.EventNumber == 11)
        {
            if (AllDataAccessor.Instance.getBagHandler().isFull())
            {
                return true;
            }
        }
        return false;
    }

    public override EventEndState getExecuteEndAfterState(EventInfoKeeper info)
    {
        return _eventEndState;
    }

    public override IEnumerator executeEvent(EventInfoKeeper info)
    {
        // Reset on each call, so branches that pick no other end state report EVENT_YES.
        _eventEndState = EventEndState.EVENT_YES;
        if (info.EventNumber == 4)
        {
            // Registering as SelectTrap lets TrapEventManager.releaseTrap reach this handler while
            // the selection window is open; TrapInfoViewButton fills the choice through
            // selectTrap.
            _mEvent.SelectTrap = this;
            _selectWindow.SetActive(true);
            yield return new WaitUntil(() => _selectWindow.activeSelf == false);
            int state = 2;
            // Closing the window with nothing selected ends the event without placing a trap.
            if(_selectTrap == null)
            {
                _eventEndState = EventEndState.EVENT_END;
                yield break;
            }
            // A name containing this literal is placed as state 1 and answers EVENT_NO; any other
            // trap becomes state 2 with EVENT_YES.
            if (_selectTrap.Name.Contains("小型") )
            {
                state = 1;
                _eventEndState = EventEndState.EVENT_NO;
            }
            viewTrap();
            int day = AllDataAccessor.Instance.getDayTimer().getSpendDay(true);
            _mEvent.updateTrapList(this, state, day);
            int trapIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_selectTrap.Name);
            // The trap is saved with today's day before the placed item is removed from the bag
            // slot chosen in the window.
            AllDataAccessor.Instance.getBagHandler().removeItemByPlace(trapIndex, _selectIndex, false, true);
        }
        if(info.EventNumber == 12)
        {
            _mEvent.updateTrapList(this, 0, -1);
            _mEvent.updateTrapMeat(this, -1);
        }
        if(info.EventNumber == 14)
        {
            _getWindow.SetActive(true);
            yield return new WaitUntil(() => _getWindow.activeSelf == false);
            // Needs _selectMeat set by event 9 or by Start; the meat goes into the bag only after
            // the get window closes.
            int meatIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_selectMeat.Name);
            AllDataAccessor.Instance.getBagHandler().addItem(meatIndex, 1);
        }
        if(info.EventNumber == 16)
        {
            // Reopens and hides both trap images and clears the selections, resetting the visuals
            // for the next placement; saved state is not touched here.
            _trapSmall.changeOpenTrap();
            _trapBig.changeOpenTrap();
            _trapSmall.gameObject.SetActive(false);
            _trapBig.gameObject.SetActive(false);
            _selectTrap = null;
            _selectMeat = null;
        }
        yield return null;
    }

    public void selectTrap(MaterialItemInfo info, int index)
    {
        _selectTrap = info;
        _selectIndex = index;
    }

    public void releaseTrap()
    {
        _selectTrap = null;
    }

    private void viewTrap()
    {
        if (_selectTrap.Name.Equals(_trapSmallInfo.Name))
        {
            _trapSmall.gameObject.SetActive(true);
        }else if (_selectTrap.Name.Equals(_trapBigInfo.Name))
        {
            _trapBig.gameObject.SetActive(true);
        }
    }

}
