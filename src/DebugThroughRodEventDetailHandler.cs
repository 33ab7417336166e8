/*
 * Debug toggle for the rod-into-pond event. The toggle shows the into-pond flag, while a change
 * writes both that flag and the come-out-rod flag.
 */
using UnityEngine;

public class DebugThroughRodEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_ROD);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_ROD);
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_ROD);
		_eventState = state;
	}
}
