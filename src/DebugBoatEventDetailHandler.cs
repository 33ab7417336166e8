/*
 * Debug toggle for the boat ending. The toggle shows the ending flag, while a change writes the
 * same value to the fuel, repair and ending flags together.
 */
using UnityEngine;

public class DebugBoatEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BOAT_ENDING);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BOAT_FUEL);
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BOAT_REPAIR);
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BOAT_ENDING);
		_eventState = state;
	}
}
