using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Reads the first touch, or the left mouse button where there is no touch.
/// </summary>
public static class TouchUtility
{
	/// <summary>
	/// The phase of the first touch; without a touch, Began on the mouse press frame, Moved while
	/// held, Ended on the release frame, and None otherwise.
	/// </summary>
	public static TouchInfo GetTouch()
	{
		if (Input.touchCount > 0)
		{
			return (TouchInfo)Input.GetTouch(0).phase;
		}
		if (Input.GetMouseButtonDown(0))
		{
			return TouchInfo.Began;
		}
		if (Input.GetMouseButton(0))
		{
			return TouchInfo.Moved;
		}
		if (Input.GetMouseButtonUp(0))
		{
			return TouchInfo.Ended;
		}
		return TouchInfo.None;
	}

	/// <summary>
	/// Screen position of the first touch, or of the mouse while it is pressed or released;
	/// Vector3.zero when there is neither.
	/// </summary>
	public static Vector3 GetTouchPosition()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			return new Vector3(touch.position.x, touch.position.y, 0f);
		}
		if (GetTouch() != TouchInfo.None)
		{
			Vector3 mouse = Input.mousePosition;
			return new Vector3(mouse.x, mouse.y, 0f);
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Whether any UI lies under the screen position.
	/// </summary>
	public static bool isTouchUI(Vector3 pos)
	{
		return getTouchUIs(pos).Count > 0;
	}

	/// <summary>
	/// All UI under the screen position, as the event system's raycast finds them. Empty when
	/// there is no event system.
	/// </summary>
	public static List<RaycastResult> getTouchUIs(Vector3 pos)
	{
		List<RaycastResult> results = new List<RaycastResult>();
		if (EventSystem.current == null)
		{
			return results;
		}
		PointerEventData pointer = new PointerEventData(EventSystem.current);
		pointer.position = pos;
		EventSystem.current.RaycastAll(pointer, results);
		return results;
	}
}
