/*
 * Debug toggle for the robot ending. The toggle shows the ending flag, while a change writes the
 * same value to both the fuel and ending flags.
 */
using UnityEngine;

public class DebugRobotRepairEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENDING);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_FUEL);
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENDING);
		_eventState = state;
	}
}
