/*
 * Base class for debug toggles that each mirror saved event flags: subclasses load and save the
 * flag, and this class shows it on a Toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseDebugEventDetailHandler : MonoBehaviour {

	protected bool _eventState;
	public bool EventState{get{return _eventState;}}

	//デバッグ用イベント機能のトグルを初期化
	//main
	public abstract void initEventButton();

	//イベントの状態変更
	//main
	public abstract void changeEvent (bool state);

	//トグルの状態変更
	public virtual void changeToogleState(Toggle toggle, bool state) {
		toggle.isOn = state;
		// The toggle needs a child named Text that holds a Text component.
		var text = toggle.transform.Find ("Text").GetComponent<Text> ();
		if (state) {
			text.text = "ON";
		} else {
			text.text = "OFF";
		}
	}
}
