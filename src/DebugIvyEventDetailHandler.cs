/*
 * Debug toggle for the ivy-climb event: it loads the saved flag into the shared state and saves
 * each change under the event key.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugIvyEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_IVY_CLIMB);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_IVY_CLIMB);
		_eventState = state;
	}
}
