/*
 * Holds the steps of one event and walks through them. Steps register through addEventData and are
 * kept sorted by EventNumber. getNextMessage returns the lowest-numbered step when given null;
 * otherwise it returns the step whose number matches the previous step's yes or no branch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventArea : MonoBehaviour {

    [SerializeField]
    private string _eventName;
    [SerializeField]
    private ConstData.EVENT_KIND _eventKind;


    public string EventName { get { return _eventName; } }
    public ConstData.EVENT_KIND EventKind { get { return _eventKind; } }

    [SerializeField]
    private bool _viewButton = true;
    public bool ViewButton { get { return _viewButton; } }

    private List<EventInfoKeeper> _eventList = new List<EventInfoKeeper>();

    public void addEventData(EventInfoKeeper info) {
        _eventList.Add(info);
        // The list is re-sorted after each add. List.Sort is not stable, so steps with equal
        // numbers may swap order.
        _eventList.Sort((a, b) => a.EventNumber - b.EventNumber);
    }

    public EventInfoKeeper getNextMessage(EventInfoKeeper before, bool yesState = true) {
        if (_eventList.Count <= 0) {
            return null;
        }

        int number = getNextExecuteNumber(before, yesState);
        // A negative number ends the event; it comes from a failed minimum search or from a branch
        // number below 0.
        if (number < 0) {
            return null;
        }

        return getSameExecuteNumberInfo(number);
    }

    private int getNextExecuteNumber(EventInfoKeeper before, bool yesState) {
        if (before == null) {
            return getMinNumber();
        }
        if (yesState) {
            return before.EventYesNumber;
        }
        return before.EventNoNumber;
    }

    private int getMinNumber() {
        // 999 doubles as "not found", so numbers of 999 or more yield -1; for example, {3, 1, 5}
        // gives 1.
        int min = 999;
        for (int i = 0; i < _eventList.Count; i++) {
            if (_eventList[i].EventNumber < min) {
                min = _eventList[i].EventNumber;
            }
        }
        return (min == 999) ? -1 : min;
    }

    private EventInfoKeeper getSameExecuteNumberInfo(int number) {
        for (int i = 0; i < _eventList.Count; i++) {
            // When several steps share a number the first match wins, and no match returns null.
            if (_eventList[i].EventNumber == number) {
                return _eventList[i];
            }
        }
        return null;
    }
}
