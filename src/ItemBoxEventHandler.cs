/*
 * Handles upgrading the item box. On waking it loads the level for the current mode and shows the
 * matching image. Step 1 opens the upgrade window and waits for a button choice, and step 2 gates
 * the Yes option and lists materials for the current level. Step 3 spends the materials, raises
 * and saves the level and box size, and swaps the image behind a fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * アイテムボックスの強化を行うイベント
 */
public class ItemBoxEventHandler : BaseEventHandler
{
    //はこのレベル
    int _boxLevel;

    [SerializeField]
    EventLevelUpConfirmer _levelConfirm;

    [SerializeField]
    EventImageChanger _changeImage;

    [SerializeField]
    FadeEventCoroutine _fade;

    [SerializeField]
    GameObject _itemBoxWindow;

    [SerializeField]
    Button _levelUpButton;

    /// <summary>
    /// Holds the button result from clickBoxButton. EVENT_NO means no choice has been made yet, so
    /// step 1 keeps waiting.
    /// </summary>
    EventEndState _buttonState;

    void Awake()
    {
        //ボックスレベルロード
        ModeGetter mode = AllDataAccessor.Instance.getMode();
        string itemKey = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());
        _boxLevel = ES2.Load<int>(itemKey + DataKey.TAG_ITEMBOX_LEVEL);

        //あげた数字がそのままのイメージ
        _changeImage.changeImage(_boxLevel);

        _buttonState = EventEndState.EVENT_NO;

        Debug.Log("boxLevel:" + _boxLevel);
    }
    /// <summary>
    /// 選択肢YESができるかどうかの判定する
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override bool isYesSelectEnable(EventInfoKeeper info)
    {
        if (info.EventNumber == 2)
        {
            Debug.Log("選択肢YES:");
            // The level-up check and the material list both use the current level, before any
            // increment.
            return _levelConfirm.isLevelUp(_boxLevel);
        }

        return true;
    }

    public override List<EventSelectMaterialUpdator.StructSelectMaterial> getUseMaterialList(EventInfoKeeper info)
    {
        if (info.EventNumber == 2)
        {
            //必要な材料を取得
            return _levelConfirm.getMaterialNames(_boxLevel);
        }

        return new List<EventSelectMaterialUpdator.StructSelectMaterial>();
    }

    /// <summary>
    /// イベント終了後のイベントの動きのステートを取得
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override EventEndState getExecuteEndAfterState(EventInfoKeeper info)
    {
        //アップグレードのステート変更イベントだけ特殊やからな

        if (info.EventNumber == 1)
        {
            // Returns the clicked state and resets it to EVENT_NO, so the next opening of the
            // window waits for a new click.
            EventEndState bufferState = _buttonState;
            _buttonState = EventEndState.EVENT_NO;

            Debug.Log("アイテムボタンの状態戻す:state" + bufferState + " bs:" + _buttonState);

            return bufferState;
        }

        return EventEndState.EVENT_YES;
    }
    /// <summary>
    /// イベントの実行
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override IEnumerator executeEvent(EventInfoKeeper info)
    {
        if (info.EventNumber == 1)
        {
            //最大レベルまであげたら終わり
            if (_boxLevel >= ConstData.MAX_LEVEL_ITEMBOX)
            {
                // At the maximum level the window still opens, but the level-up button cannot be
                // pressed.
                _levelUpButton.interactable = false;
            }

            //upgradewindowに飛ぶ
            _itemBoxWindow.SetActive(true);

            yield return new WaitUntil(() => _buttonState != EventEndState.EVENT_NO);
            Debug.Log("アイテムボタンの状態:" + _buttonState);


        }

        //一つレベル上がる　
        if (info.EventNumber == 3)
        {
            //素材を消す
            _levelConfirm.useItem(_boxLevel);

            //一つレベルをあげる
            _boxLevel++;
            ModeGetter mode = AllDataAccessor.Instance.getMode();
            string itemKey = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());
            ES2.Save<int>(_boxLevel, itemKey + DataKey.TAG_ITEMBOX_LEVEL);
            // The box size grows with the new level: level 2 saves 8 × 1 × 2 = 16, and level 3
            // saves 32.
            ES2.Save<int>(8 * (_boxLevel - 1) * 2, itemKey + DataKey.TAG_ITEMBOX_NUM);

            _fade.changeFadeImage(true);
            // Fades in over 0.5 s, swaps the image while the screen is covered, holds for 1 s,
            // then fades out over 0.5 s.
            yield return StartCoroutine(_fade.fadeCoroutine(true, 0.5f));

            //画面切り替える
            _changeImage.changeImage(_boxLevel);

            //止めてからもとに戻す
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(_fade.fadeCoroutine(false, 0.5f));

            _fade.changeFadeImage(false);

        }




        yield return null;
    }

    public void clickBoxButton(int state)
    {
        // The int comes from the UI button and is cast straight to an EventEndState value.
        _buttonState = (EventEndState)state;
    }
}
