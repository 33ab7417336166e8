/*
 * Debug toggle for the rock-break event: it loads the saved flag and saves each change under the
 * event key.
 */
using UnityEngine;

public class DebugRockBreakEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROCK_BREAK);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROCK_BREAK);
		_eventState = state;
	}
}
