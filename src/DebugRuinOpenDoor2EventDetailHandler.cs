/*
 * Debug toggle for the second ruin door event: it loads the saved flag into the shared state and
 * saves each change back.
 */
using UnityEngine;

public class DebugRuinOpenDoor2EventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_RUIN2_DOOR);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_RUIN2_DOOR);
		_eventState = state;
	}
}
