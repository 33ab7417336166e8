/*
 * Holds one event row as read-only values: a name, a window state, an event number, two follow-up
 * numbers for yes and no, and the sentence to show. The constructor takes the state as text and
 * converts it once to a ConstData.MESSAGE_WINDOW value, so readers only ever see the enum.
 */
using System;
using UnityEngine;

//Name, State, Number, YesNumber, NoNumber, Sentence
//State: Message, Select, Decision, Event

public class EventInfoKeeper
{
    private string _eventName;
    private ConstData.MESSAGE_WINDOW _windowState;
    private int _eventNumber;
    private int _eventYesNumber;
    private int _eventNoNumber;
    private string _eventSentence;

    public string EventName
    {
        get { return _eventName; }
    }
    public ConstData.MESSAGE_WINDOW WindowState
    {
        get { return _windowState;  }
    }
    public int EventNumber
    {
        get { return _eventNumber;  }
    }
    public int EventYesNumber
    {
        get { return _eventYesNumber; }
    }
    public int EventNoNumber
    {
        get { return _eventNoNumber;  }
    }
    public string EventSentence
    {
        get { return _eventSentence; }
    }

    public EventInfoKeeper(string name, string state, int num, int yesNum, int noNum, string sentence)
    {
        this._eventName = name;
        this._eventNumber = num;
        this._eventYesNumber = yesNum;
        this._eventNoNumber = noNum;
        this._eventSentence = sentence;

        // Matching is exact and case-sensitive; a state other than the four listed leaves
        // _windowState at the enum's default value.
        if (state.Equals("Message"))
        {
            this._windowState = ConstData.MESSAGE_WINDOW.MESSAGE;
        }else if (state.Equals("Select"))
        {
            this._windowState = ConstData.MESSAGE_WINDOW.SELECT;
        }else if (state.Equals("Decision"))
        {
            this._windowState = ConstData.MESSAGE_WINDOW.DECISION;
        }else if (state.Equals("Event"))
        {
            this._windowState = ConstData.MESSAGE_WINDOW.EVENT;
        }
    }
}
