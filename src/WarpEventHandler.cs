/*
 * Drives one warp gate whose open flag is saved in ES2 under a key made from the mode, a warp tag
 * and the place name. decisionEvent, executeEvent and getExecuteEndAfterState each branch on
 * EventNumber. Opening the gate removes the ivy and starts the animation. The movie ad steps store
 * their outcome in fields that getExecuteEndAfterState returns later, and the public click and
 * advertise methods release the coroutine waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// EventNumber
/// 1:SelectEvent
/// 3:Ad_Button_ON
/// 6:movieAdLook
/// 7:Execute
/// 12:warpWindowEnable
/// </summary>

public class WarpEventHandler : BaseEventHandler
{
    [SerializeField] private GameObject _gateIvy;
    [SerializeField] private StaticTextKey.PLACE_KEY _placeKey;
    [SerializeField] private Animator _warpAnime;
    [SerializeField] private Animator _warpBaseAnime;
    [SerializeField] private GameObject _warpWindow;
    [SerializeField] private GameObject _movieAdWindow;
    private bool _clickClose;
    private EventEndState _movieAdEndState;
    private EventEndState _movieAdLookState;
    //0:waiting 1:fault 2:success
    private int _lookAd;
    public StaticTextKey.PLACE_KEY PlaceKey
    {
        get { return _placeKey; }
    }

    private void Awake()
    {
        _clickClose = false; 
        ModeGetter gMode = AllDataAccessor.Instance.getMode();
        string key = getWarpKey(_placeKey);
        // A place with no saved flag is saved as closed, except GRASSLAND, which starts open.
        if (!ES2.Exists(key))
        {
            bool init = false;
            if (_placeKey.Equals(StaticTextKey.PLACE_KEY.GRASSLAND))
            {
                init = true;
            }
            ES2.Save(init, key);
        }
        if(ES2.Load<bool>(key)) {
            cutIvy();
            // In this branch the animation starts only when more than one gate is open; with just
            // this gate open, it stays off.
            if (getWorkWarpGateCount() > 1)
            {
                startWarpAnimation();
            }
        }
        // When getMode() returns false, every gate is saved as open and this one is shown open
        // regardless of its flag.
        if (!gMode.getMode())
        {
            openAllWarpGate();
            cutIvy();
            startWarpAnimation();
        }
    }

    public override bool decisionEvent(EventInfoKeeper info)
    {
        if (info.EventNumber == 1)
        {
            // Event 1 answers with this gate's saved open flag.
            return ES2.Load<bool>(getWarpKey(_placeKey));
        }
        if(info.EventNumber == 3)
        {
            if (UnityAdsManager.InstanceUnityAds.isReadyRewardedAd())
            {
                return true;
            }
            return false;
        }
        // Answers true while fewer than two gates are open, counting this one if it is open.
        if(info.EventNumber == 9)
        {
            int count = getWorkWarpGateCount();
            if(count < 2)
            {
                return true;
            }
        }
        return false;
    }

    public override EventEndState getExecuteEndAfterState(EventInfoKeeper info)
    {
        // Events 5 and 6 report what their executeEvent run recorded; every other number reports
        // EVENT_YES.
        if (info.EventNumber == 5)
        {
            return _movieAdEndState;
        }
        if(info.EventNumber == 6)
        {
            return _movieAdLookState;
        }
        return EventEndState.EVENT_YES;
    }

    public override IEnumerator executeEvent(EventInfoKeeper info)
    {
        if (info.EventNumber == 5)
        {
            // Preset to EVENT_NO, so closing the window without clickMovieAdButton reports no.
            _movieAdEndState = EventEndState.EVENT_NO;
            _movieAdWindow.SetActive(true);
            yield return new WaitUntil(() => _movieAdWindow.activeSelf == false);
        }
        if(info.EventNumber == 6)
        {
            _movieAdLookState = EventEndState.EVENT_YES;
            _lookAd = 0;
            UnityAdsManager.InstanceUnityAds.ShowRewardedAd(this.gameObject);
            // Waits until successAdvertise or failedAdvertise changes _lookAd; a failure reports
            // EVENT_NO.
            yield return new WaitUntil(() => _lookAd != 0);
            if (_lookAd == 1)
            {
                _movieAdLookState = EventEndState.EVENT_NO;
            }
        }
        if (info.EventNumber == 7)
        {
            cutIvy();
            startWarpAnimation();
            // The flag is saved after the visuals change, and then the coroutine pauses 0.5
            // seconds before the event continues.
            ES2.Save(true, getWarpKey(_placeKey));
            yield return new WaitForSeconds(0.5f);
        }
        if(info.EventNumber == 12)
        {
            _warpWindow.SetActive(true);
            UnityAdsManager.InstanceUnityAds.ShowAd(UnityAdsManager.AdType.insert, 25);
            // Waits for clickCloseButton, then resets the flag so the next opening waits again.
            yield return new WaitUntil(() => _clickClose);
            _clickClose = false;
        }
        yield return null;
    }

    private string getWarpKey(StaticTextKey.PLACE_KEY place)
    {
        ModeGetter gMode = AllDataAccessor.Instance.getMode();
        string key = gMode.addModeInfo(DataKey.DATAKEY_EVENT_INFO, gMode.getMode()) + DataKey.TAG_EVENT_WARP;
        string placeName = WarpPlaceKeyChanger.Instance.changeKeyToName(place);
        return (key + placeName);
    }

    /// <summary>
    /// 起動済みのワープゲートの数を返す
    /// </summary>
    /// <returns></returns>
    private int getWorkWarpGateCount()
    {
        int allCount = WarpPlaceKeyChanger.Instance.getCount();
        int workGateCount = 0;
        for(int i=0; i< allCount; i++)
        {
            string key = getWarpKey(WarpPlaceKeyChanger.Instance.getKey(i));
            if (!ES2.Exists(key))
            {
                continue;
            }
            bool state = ES2.Load<bool>(key);
            if (state)
            {
                workGateCount++;
            }
        }
        return workGateCount;
    }

    private void cutIvy()
    {
        _gateIvy.SetActive(false);
    }

    private void startWarpAnimation()
    {
        _warpAnime.gameObject.SetActive(true);
        _warpBaseAnime.gameObject.SetActive(true);
        _warpAnime.Play("WarpAnimation");
    }

    public void clickCloseButton()
    {
        _clickClose = true;
    }

    public void clickMovieAdButton()
    {
        _movieAdEndState = EventEndState.EVENT_YES;
    }

    public void successAdvertise()
    {
        _lookAd = 2;
    }
    public void failedAdvertise()
    {
        _lookAd = 1;
    }

    /// <summary>
    /// デバッグ用すべてのワープを起動
    /// </summary>
    private void openAllWarpGate()
    {
        int allCount = WarpPlaceKeyChanger.Instance.getCount();
        for(int i=0; i< allCount; i++)
        {
            StaticTextKey.PLACE_KEY key = WarpPlaceKeyChanger.Instance.getKey(i);
            string geteKey = getWarpKey(key);
            ES2.Save(true, geteKey);
        }
    }
}
