/*
 * On Start, shows the robot or the boat object according to the saved clear name; any other name
 * shows neither.
 */
using UnityEngine;

public class EndingObjectHandler : MonoBehaviour {

	[SerializeField]
	private GameObject _robot;
	[SerializeField]
	private GameObject _boat;

	private void Start () {
		var name = ES2.Load<string> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_CLEAR_NAME);
		if (name.Equals("Robot")) {
			_robot.SetActive (true);
		} else if (name.Equals("Boat")) {
			_boat.SetActive (true);
		}
	}
}
