/*
 * On Start, sets the keeper's current event area to the serialized area.
 */
using UnityEngine;

public class EndingEventAreaUpdator : MonoBehaviour {

	[SerializeField]
	private EventAreaKeeper _areaKeeper;

	[SerializeField]
	private EventArea _area;

	private void Start () {
		_areaKeeper.Area = _area;
	}
}
