/*
 * Debug toggle for the cooking-fire flag. Unlike the event flags, this flag is stored under the
 * current mode's item-info key, so each mode has its own value. BonfireEffect reads the same key.
 */
using UnityEngine;

public class DebugCookingFireEventDetailHandler : BaseDebugEventDetailHandler {

	//デバッグ用イベント機能のトグルを初期化
	//main
	public override void initEventButton() {
        var modeGetter = AllDataAccessor.Instance.getMode();
        string itemKey = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());
		_eventState = ES2.Load<bool> (itemKey + DataKey.TAG_COOKING_FIRE);
	}

	//イベントの状態変更
	//main
	public override void changeEvent (bool state) {
        var modeGetter = AllDataAccessor.Instance.getMode();
        string itemKey = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());
		ES2.Save<bool> (state, itemKey + DataKey.TAG_COOKING_FIRE);
		_eventState = state;
	}
}
