/*
 * Shared holder for the current event area and the step now being shown. It has no logic of its
 * own; callers set both values.
 */
using UnityEngine;

public class EventAreaKeeper : MonoBehaviour {

    private EventArea _area;
    
    private EventInfoKeeper _nowEvent;

    public EventArea Area {
        get { return _area; }
        set { _area = value; }
    }

    public EventInfoKeeper NowEvent {
        get { return _nowEvent; }
        set { _nowEvent = value; }
    }
}
