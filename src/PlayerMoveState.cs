/*
 * Holds the player's current move state, starting at Stop, for the movement and touch code to read
 * and change.
 */
using UnityEngine;


public class PlayerMoveState : MonoBehaviour
{
	public enum MoveState
	{
		Stop,
		Walk,
		Run
	}

	private MoveState _moveState;

	private void Awake()
	{
		_moveState = MoveState.Stop;
	}

	public MoveState getMoveState()
	{
		return _moveState;
	}

	public void changeMoveState(MoveState state)
	{
		_moveState = state;
	}
}
