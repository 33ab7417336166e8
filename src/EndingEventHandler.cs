/*
 * Runs the game-clear ending. Step 1 of decisionEvent fires only while the free-open flag is
 * unsaved, and it reports a "gameClear" event to UnityAdsManager every time it is evaluated. Step
 * 6 saves the free-open flag, records which ending was reached from the saved clear-event name,
 * calls initClear and changes scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndingEventHandler : BaseEventHandler {

    /// <summary>シーン遷移クラス</summary>
    [SerializeField]
    SceneFader _sceneFader;
    /// <summary>初期化クラス</summary>
    [SerializeField]
    InitData _initData;

    override public bool decisionEvent (EventInfoKeeper info) {
        if (info.EventNumber == 1) {
            bool flag = ES2.Load<bool>(DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);
            UnityAdsManager.InstanceUnityAds.onSetEvent("gameClear");
            return !flag;
        }
		return false;
    }

	override public IEnumerator executeEvent(EventInfoKeeper info) {
		if(info.EventNumber == 6) {
            //クリアしたデータを保存
            ES2.Save(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);
            //エンディングフラグを入れる
            string clearEvent = ES2.Load<string>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_CLEAR_NAME);
            // The two checks are independent, so a name containing both words sets both ending
            // flags.
            if (clearEvent.Contains("Robot")) {
                ES2.Save(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENDING);
            }
            if (clearEvent.Contains("Boat")) {
                ES2.Save(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BOAT_ENDING);
            }

            //自由開放なのでクリアフラグを入れる
            _initData.initClear();

			_sceneFader.changeScene();
		}
		yield return null;
	}
}
