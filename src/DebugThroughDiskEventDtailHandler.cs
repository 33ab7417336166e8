/*
 * Debug toggle for the disk-into-pond event. A change also saves a three-entry list holding the
 * same value under the come-out-disk key.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugThroughDiskEventDtailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_DISK);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_DISK);
		ES2.Save<bool> (new List<bool> { state, state, state }, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_DISK);
		_eventState = state;
	}
}
