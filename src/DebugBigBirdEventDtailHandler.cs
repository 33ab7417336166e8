/*
 * Debug toggle for the big-bird event flag. Turning it on also saves a hunger time of 400, and
 * turning it off saves 0, alongside the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBigBirdEventDtailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
		_eventState = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BIG_BIRD);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
		float hungryTime = 0.0f;
		if (state) {
			hungryTime = 400f;
		}
		ES2.Save<bool> (state, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BIG_BIRD);
		ES2.Save<float> (hungryTime, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BIG_BIRD_HUNGRY);
		_eventState = state;
	}
}
