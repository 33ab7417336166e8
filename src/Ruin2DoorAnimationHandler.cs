/*
 * Forwards the end of the door animation to Ruin2DoorEventHandler, releasing the wait in its event
 * 4.
 */
using UnityEngine;

public class Ruin2DoorAnimationHandler : MonoBehaviour 
{
	//-------------
	//-- Field --
	//-------------
	[SerializeField]
	private Ruin2DoorEventHandler _door2Event;


	/// <summary>
	/// アニメーションが終わったら呼び出すメソッド
	/// </summary>
	public void endAnimation()
	{
		_door2Event.endAnimation();
	}
}
