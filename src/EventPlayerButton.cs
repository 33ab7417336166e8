/*
 * Runs a step-by-step event conversation for the area held by EventAreaKeeper. Each click or
 * answer starts clickEventCoroutine, which asks the area for the next EventInfoKeeper and branches
 * on its WindowState: it shows the message window, shows a simple or material selection window,
 * answers a decision automatically, or runs a scripted event. The current step is kept in
 * _eventArea.NowEvent, and the yes/no answer is passed to area.getNextMessage, so clickYesButton
 * and clickNoButton continue the chain with true or false. When there is no next step, the windows
 * close, NowEvent resets and PauseTimer starts. A start-message area plays automatically unless
 * its saved tutorial flag is already true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// event用のボタンを管理するクラス
/// </summary>
public class EventPlayerButton : MonoBehaviour
{
    //SerializeField
    [SerializeField]
    private EventAreaKeeper _eventArea; //反応しているevent領域
    [SerializeField]
    private GameObject _messageWindow;  //メッセージを出すためのウィンドウ
    [SerializeField]
    private GameObject _selectSimpleWindow; //選択肢を出すためのウィンドウ
    [SerializeField]
    private GameObject _selectMaterialWindow; //マテリアル選択肢を出すためのウィンドウ

    //List
    [SerializeField]
    private List<Button> _selectYesButtons; 

    //Component
    private Button _myButton;
    private Image _myImage;
    private PauseTimer _pauseTimer;

    private bool _isFirst = true;

    /// <summary>
    /// Caches the Button, Image and PauseTimer on this same GameObject; clickEventButton hides the
    /// first two, and closeMessageWindow restores them and starts the timer.
    /// </summary>
    private void Awake()
    {
        _myButton = GetComponent<Button>();
        _myImage = GetComponent<Image>();
        _pauseTimer = GetComponent<PauseTimer>();
    }

    /// <summary>
    /// メッセージが表示されない場合におす
    /// </summary>
    IEnumerator Start()
    {
        // Waits 0.2 seconds before checking the area; if Area is still null or is not a
        // START_MESSAGE event, nothing runs.
        yield return new WaitForSeconds(0.2f);

        //スタートイベントじゃないなら処理終了
        if(_eventArea.Area != null)
        {
            if (_eventArea.Area.EventKind == ConstData.EVENT_KIND.START_MESSAGE)
            {
                // The saved tutorial flags are indexed by TUTORIAL_KIND; a true START_MESSAGE
                // entry means the opening message was already shown, so the coroutine ends.
                List<bool> tutorial = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
                if (tutorial[(int)ConstData.TUTORIAL_KIND.START_MESSAGE]) yield break;   //開始メッセージは0
                Debug.Log("初めのメッセージ");
                // Starts the chain as a yes step, exactly as a click would.
                StartCoroutine(clickEventCoroutine(true));
            }
        }       
    }

    /// <summary>
    /// event状態ならこれを動かす
    /// </summary>
    public void clickEventButton()
    {
        Debug.Log("ClickEvent");

        // Areas whose ViewButton is false hide this button while the conversation runs;
        // closeMessageWindow shows it again.
        if (!_eventArea.Area.ViewButton)
        {
            _myButton.enabled = false;
            _myImage.enabled = false;
        }

        StartCoroutine(clickEventCoroutine(true));
    }

    /// <summary>
    /// エリアからmessageとvoiceを1つずつ持って表示させていく
    /// </summary>
    /// <returns></returns>
    private IEnumerator clickEventCoroutine(bool eventState)
    {
        //必要な情報の取得
        EventArea area = _eventArea.Area;

        //もしここで_areaがnull、つまりメッセージが終わっていたら終了
        if (area == null)
        {
            closeMessageWindow();
            Debug.Log("終了!");
            yield break;
        }

        EventInfoKeeper beforeInfo = _eventArea.NowEvent;
        // eventState carries the last yes/no answer into getNextMessage, which picks the following
        // step from the current NowEvent; NowEvent is null on the first step after a close,
        // because closeMessageWindow clears it.
        EventInfoKeeper nextInfo = area.getNextMessage(beforeInfo, eventState); //文章から文章へ移動

        //もし次のMessageがnullならイベントは終了
        if (nextInfo == null)
        {
            closeMessageWindow();
            yield break;
        }

        // Stored before branching, so the next click or answer continues from this step.
        _eventArea.NowEvent = nextInfo;

        //ウィンドウのモードごとに分岐開始----------------------------------------------------------------------------
        //メッセージウィンドウ表示
        if (nextInfo.WindowState == ConstData.MESSAGE_WINDOW.MESSAGE)
        {
            _selectSimpleWindow.SetActive(false);
            _selectMaterialWindow.SetActive(false);
            viewMessageWindow(_messageWindow);
        }
        //選択肢ウィンドウ表示
        else if (nextInfo.WindowState == ConstData.MESSAGE_WINDOW.SELECT)
        {
            _messageWindow.SetActive(false);
            BaseEventHandler eventHandle = _eventArea.Area.GetComponent<BaseEventHandler>();
            List<EventSelectMaterialUpdator.StructSelectMaterial> list = eventHandle.getUseMaterialList(nextInfo);
            GameObject activeSelectWindow = _selectSimpleWindow;
            // A non-empty material list switches to the material window and fills it through
            // updateMaterialWindow; an empty list keeps the simple window and hides the material
            // one.
            if(list.Count > 0)
            {
                _selectSimpleWindow.SetActive(false);
                activeSelectWindow = _selectMaterialWindow;
                updateMaterialWindow(activeSelectWindow, list);
            }
            else _selectMaterialWindow.SetActive(false);

            //Yesボタン押せるかとり
            bool enable = eventHandle.isYesSelectEnable(nextInfo);   //_yesを押せるかどうか取得
            // Every Yes button gets the same interactable state, so when the handler disallows
            // yes, only No can advance the chain.
            for (int i = 0; i < _selectYesButtons.Count; i++)
                _selectYesButtons[i].interactable = enable; //Yesを切り替えて押せたり押せなかったり

            viewMessageWindow(activeSelectWindow);
        }
        //決定ウィンドウ表示
        else if (nextInfo.WindowState == ConstData.MESSAGE_WINDOW.DECISION)
        {
            BaseEventHandler hdlEvent = _eventArea.Area.GetComponent<BaseEventHandler>();
            // A DECISION step shows no window; the handler's result is fed straight back as a yes
            // or no step, which starts a new coroutine.
            if (hdlEvent.decisionEvent(nextInfo)) clickYesButton();
            else clickNoButton();
        }
            //イベント発生
        else if (nextInfo.WindowState == ConstData.MESSAGE_WINDOW.EVENT)
        {
            _messageWindow.SetActive(false);
            _selectSimpleWindow.SetActive(false);
            _selectMaterialWindow.SetActive(false);

            // A Warp event reports clickWall to UnityAdsManager before the handler runs.
            if(nextInfo.EventName=="Warp")
            {
                Debug.Log("放广告");
                UnityAdsManager.InstanceUnityAds.onSetEvent("clickWall");
            }

            // _isFirst limits this ad to the first BridgeRepair event in this component's life.
            if(nextInfo.EventName=="BridgeRepair" && _isFirst)
            {
                Debug.Log("造桥广告");
                UnityAdsManager.InstanceUnityAds.ShowAd(UnityAdsManager.AdType.insert, 100);
                UnityAdsManager.InstanceUnityAds.onSetEvent("needGoToFrost");
                _isFirst = false;
            }

            //Eventを書いたオブジェクトは必ずBaseEventHandlerを継承する
            BaseEventHandler hdlEvent = _eventArea.Area.GetComponent<BaseEventHandler>();
            // Waits for the handler's event coroutine to finish before asking how it ended.
            yield return StartCoroutine(hdlEvent.executeEvent(nextInfo));

            //エラーでEvent Missだった場合もここで終わる
            BaseEventHandler.EventEndState retEndState = hdlEvent.getExecuteEndAfterState(nextInfo); //次に起こすイベントは何になるのかをとる

            // EVENT_YES or EVENT_NO continues the chain with that answer; any other state closes
            // the windows and ends the conversation.
            if (retEndState == BaseEventHandler.EventEndState.EVENT_YES) clickYesButton();
            else if (retEndState == BaseEventHandler.EventEndState.EVENT_NO) clickNoButton();
            else
            {
                //正常な終了
                closeMessageWindow();
                yield break;
            }
        }
        //ウィンドウのモードごとに分岐終了----------------------------------------------------------------------------
    }

    /// <summary>
    /// Each call starts a fresh clickEventCoroutine with true, advancing the chain by one step on
    /// the yes path.
    /// </summary>
    public void clickYesButton()
    {
        StartCoroutine(clickEventCoroutine(true));  //こっちがYES
    }

    /// <summary>
    /// Same as clickYesButton, but passes false, which getNextMessage receives as the no answer.
    /// </summary>
    public void clickNoButton()
    {
        StartCoroutine(clickEventCoroutine(false)); //こっちがNO
    }

    /// <summary>
    /// メッセージウィンドウを表示させる関数
    /// </summary>
    /// <param name="window"></param>
    private void viewMessageWindow(GameObject window)
    {
        // The window is activated first, so its text is refreshed on a visible window.
        window.SetActive(true); //window表示
        EventMessageUpdator uptMsgWindow = window.GetComponent<EventMessageUpdator>();
        //messageをアップデートする
        uptMsgWindow.updateMessage(); //EventMessageUpdatorをアタッチしないと全部死ぬ
    }

    /// <summary>
    /// マテリアルウィンドウを更新する
    /// </summary>
    /// <param name="window"></param>
    /// <param name="materials"></param>
    private void updateMaterialWindow(GameObject window, List<EventSelectMaterialUpdator.StructSelectMaterial> materials)
    {
        // The material window must carry EventSelectMaterialUpdator, which writes one text line
        // per list entry.
        EventSelectMaterialUpdator materialUpdator = window.GetComponent<EventSelectMaterialUpdator>();
        materialUpdator.updateMaterialName(materials);
    }

    /// <summary>
    /// ウィンドウを全部閉じる処理
    /// </summary>
    private void closeMessageWindow()
    {
        //ウィンドウをすべて閉じる
        _messageWindow.SetActive(false);
        _selectSimpleWindow.SetActive(false);
        _selectMaterialWindow.SetActive(false);

        //現在の情報を初期化する
        _eventArea.NowEvent = null;

        //ちょっと時間
        _pauseTimer.startTimer();

        //clickEventCoroutineを動かすボタンを見えるようにする
        if (_eventArea.Area!=null)
        {
            // Restores the button and image that clickEventButton hid; Area is checked because
            // closing also happens when the area is null.
            if (!_eventArea.Area.ViewButton)
            {
                _myButton.enabled = true;
                _myImage.enabled = true;
            }
        } 
    }
}
