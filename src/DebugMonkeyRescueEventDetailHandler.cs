/*
 * Debug toggle for the monkey-rescue event flag: it reads the saved value on enable and writes
 * each toggle change back to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugMonkeyRescueEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_MONKEY_RESCUE);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_MONKEY_RESCUE);
		_eventState = state;
	}
}
