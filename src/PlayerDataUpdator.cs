/*
 * Calls applicationPause(true) on the PlayerMove and PlayerTouch of the active object named
 * "Player", if such an object exists.
 */
using UnityEngine;

public class PlayerDataUpdator : MonoBehaviour 
{

	public void updatePlayerData()
	{
		GameObject player = GameObject.Find ("Player");
		if (!player) {
			return;
		}

		player.GetComponent<PlayerMove> ().applicationPause (true);
		player.GetComponent<PlayerTouch> ().applicationPause (true);
	}

}
