using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every event handler that EventPlayerButton drives. The button finds it on the current
/// event area and asks it about each step of the event script by the step's number.
/// </summary>
public abstract class BaseEventHandler : MonoBehaviour
{
	/// <summary>
	/// What follows an Event step: the step's yes number, its no number, or the end of the script.
	/// ItemBoxEventHandler casts button ints to this, so the order is fixed.
	/// </summary>
	public enum EventEndState
	{
		EVENT_YES,
		EVENT_NO,
		EVENT_END
	}

	/// <summary>
	/// Materials to list on a Select step. An empty list keeps the simple Yes/No window.
	/// </summary>
	public virtual List<EventSelectMaterialUpdator.StructSelectMaterial> getUseMaterialList(EventInfoKeeper info)
	{
		return new List<EventSelectMaterialUpdator.StructSelectMaterial>();
	}

	/// <summary>
	/// Answer of a Decision step: true goes on to the yes number, false to the no number.
	/// </summary>
	public virtual bool decisionEvent(EventInfoKeeper info)
	{
		return false;
	}

	/// <summary>
	/// Whether the Yes buttons of a Select step can be pressed.
	/// </summary>
	public virtual bool isYesSelectEnable(EventInfoKeeper info)
	{
		return true;
	}

	/// <summary>
	/// Asked after executeEvent has finished. By default the script goes on to the yes number.
	/// </summary>
	public virtual EventEndState getExecuteEndAfterState(EventInfoKeeper info)
	{
		return EventEndState.EVENT_YES;
	}

	/// <summary>
	/// Runs an Event step. The button waits for this coroutine before choosing the next step.
	/// </summary>
	public abstract IEnumerator executeEvent(EventInfoKeeper info);
}
