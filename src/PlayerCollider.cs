/*
 * Tracks which event area the player is standing in and drives the event button. Entering an
 * "EventArea" trigger records the area, and leaving clears it. The button is shown with a sprite
 * for the area's kind, except for start-message areas, where it stays hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCollider : MonoBehaviour {

	[SerializeField]
	private Button _eventButton;

	[SerializeField]
	private EventAreaKeeper _eventKeeper;

	[SerializeField]
	private List<Sprite> _buttonImageList = new List<Sprite>();

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag.Equals ("EventArea")) {
			_eventKeeper.Area = col.gameObject.GetComponent <EventArea> ();
			// The current event is cleared on every entry, so an event from a previous area is
			// never carried over.
			_eventKeeper.NowEvent = null;
			// 移動関係は、ボタンを表示させないようにする。
			if (_eventKeeper.Area.EventKind != ConstData.EVENT_KIND.START_MESSAGE) {
				_eventButton.GetComponent<Button>().enabled = true;
				_eventButton.gameObject.GetComponent<Image> ().enabled = true;
			}
			Debug.Log ("入った!:" + _eventKeeper.Area.EventName);
			changeEventButtonSprite ();
		}
	}

	/// <summary>
	/// Leaving any event area hides the button and clears the stored area, even if another area
	/// still overlaps the player.
	/// </summary>
	void OnTriggerExit2D(Collider2D col){
		if (col.tag.Equals ("EventArea")) {
			_eventButton.GetComponent<Button>().enabled = false;
			_eventButton.gameObject.GetComponent<Image> ().enabled = false;
			Debug.Log ("離れた!");
			_eventKeeper.Area = null;
			_eventKeeper.NowEvent = null;
		}
	}

	/// <summary>
	/// The list needs at least three sprites: 0 for doors, 1 for fishing, and 2 for every other
	/// kind. Start-message areas also get a sprite even though their button stays hidden.
	/// </summary>
	private void changeEventButtonSprite() {
		Image buttonImage = _eventButton.GetComponent<Image> ();
		ConstData.EVENT_KIND kind = _eventKeeper.Area.EventKind;
		if (kind == ConstData.EVENT_KIND.DOOR) {
			buttonImage.sprite = _buttonImageList [0];
		} else if (kind == ConstData.EVENT_KIND.FISHING) {
			buttonImage.sprite = _buttonImageList [1];
		} else {
			buttonImage.sprite = _buttonImageList [2];
		}
	}
}
