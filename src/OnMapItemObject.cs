/*
 * A regular map item that, once picked, tells its spawning creator which slot was taken so the
 * slot stays empty for the rest of the day.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnMapItemObject : BaseOnMapItemObject {

	private OnMapItemCreator _cretePoint;
	private int _onMapItemIndex;
	public int OnMapItemIndex {
		set {
			_onMapItemIndex = value;
		}
	}

	// Use this for initialization
	void Start () {
		// The creator instantiates items as its own children, so the parent holds it.
		_cretePoint = transform.parent.GetComponent<OnMapItemCreator> ();
	}

	protected override void triggerEnter (bool touch) {
		if (touch) {
			SoundManager.Instance.ManagerSE.playSoundEffect ("sound_pickup");
			_cretePoint.updateGetItemData (_onMapItemIndex);
		}
	}
}
