/*
 * Links a UI Toggle to a detail handler. On enable it loads the saved state and shows it; on
 * change it saves the toggle's value and redraws the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugEventHandler : MonoBehaviour {

	[SerializeField]
	private Toggle _toggle;

	[SerializeField]
	private BaseDebugEventDetailHandler _detailHandler;

	private void OnEnable () {
		_detailHandler.initEventButton ();
		_detailHandler.changeToogleState (_toggle, _detailHandler.EventState);
	}

	public void changeEventState (bool change) {
		_detailHandler.changeEvent (_toggle.isOn);
		_detailHandler.changeToogleState (_toggle, _detailHandler.EventState);
	}
}
