/*
 * Debug toggle for the bridge-repair event: it reads the saved flag on enable and writes each
 * change straight back.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBridgeRepairEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BRIDGE_REPAIR);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BRIDGE_REPAIR);
		_eventState = state;
	}
}
