/*
 * Tracks the time spent in the current day and the day count for the current mode, and stores both
 * with ES2. Each scene load recomputes the day length from the saved morning hour and loads saved
 * values once, unless the time is out of range or reloadData was called. Update advances time
 * except during fades, pauses, BaseCamp and non-play scenes. When the day length is reached it
 * breaks player touch and starts the next-day coroutine. Saves happen when fading or a pause
 * begins, on application pause and in gotoNextDay, and only after a load has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DayTimer : MonoBehaviour, ApplicationPauseInterface {

    [SerializeField]
    private GameObject _dayEndWindow;

    /// <summary>
    /// Day length in the same units as Time.deltaTime, recomputed on every scene load.
    /// </summary>
    private float _endTime = ConstData.INIT_VALUE;
    private float _spendTime;
    private int _spendDay;
    /// <summary>
    /// Set once the day count has wrapped at 999998; it makes getSpendDay(false) report that cap.
    /// </summary>
    private bool _spendDayMax;
    /// <summary>
    /// Gates saveDay so that default zeros are not written before loadData has run.
    /// </summary>
    private bool _isLoad;
    /// <summary>
    /// Limits saving to once per stretch of fading or pause; it is cleared as soon as play resumes.
    /// </summary>
    private bool _onceSave;
    /// <summary>
    /// Set after a load; while it stays set, later play-scene loads keep the in-memory values.
    /// </summary>
    private bool _onceLoad;
    private bool _pause;
    public bool Pause {
        get { return _pause; }
        set { _pause = value; }
    }

    private void Awake() {
        _spendTime = 0.0f;
        _spendDay = 0;
        _spendDayMax = false;

        var modeGetter = AllDataAccessor.Instance.getMode();
        string gameKey = modeGetter.addModeInfo(DataKey.DATAKEY_GAME_INFO, modeGetter.getMode());
        _spendDayMax = ES2.Load<bool>(gameKey + DataKey.TAG_SPEND_DAY_MAX);

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        var modeGetter = AllDataAccessor.Instance.getMode();
        string playerKey = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
        var morning = ES2.Load<int>(playerKey + DataKey.TAG_PLAYER_MORNING);
        // For example, with TIME_END_DAY 10, morning 4 and TIME_HOUR 30, a day lasts (10-4)*30 =
        // 180.
        _endTime = (ConstData.TIME_END_DAY - morning) * ConstData.TIME_HOUR;

        // Entering a Title, Gallery or Ending scene clears both flags, so the next play scene
        // reads from storage again.
        if (!isGamePlayScene(scene.name)) {
            _onceLoad = false;
            _isLoad = false;
            return;
        }

        // A time outside 0.._endTime forces a reload, for instance when a later morning hour has
        // shortened the day.
        if (_spendTime < 0 || _spendTime > _endTime) {
            _onceLoad = false;
            _isLoad = false;
        }

        if (_onceLoad) {
            return;
        }
        loadData();
        _onceLoad = true;
    }

    private void loadData() {
        var modeGetter = AllDataAccessor.Instance.getMode();
        string gameKey = modeGetter.addModeInfo(DataKey.DATAKEY_GAME_INFO, modeGetter.getMode());

        // Missing keys are written as 0, so later loads find them.
        if (ES2.Exists(gameKey + DataKey.TAG_SPEND_TIME)) {
            _spendTime = ES2.Load<float>(gameKey + DataKey.TAG_SPEND_TIME);
        } else {
            _spendTime = 0.0f;
            ES2.Save<float>(_spendTime, gameKey + DataKey.TAG_SPEND_TIME);
        }
        if (ES2.Exists(gameKey + DataKey.TAG_SPEND_DAYS)) {
            _spendDay = ES2.Load<int>(gameKey + DataKey.TAG_SPEND_DAYS);
        } else {
            _spendDay = 0;
            ES2.Save<int>(_spendDay, gameKey + DataKey.TAG_SPEND_DAYS);
        }

        // A saved time beyond the current day length resets to the start of the day, and that
        // reset is stored.
        if (_spendTime < 0 || _spendTime > _endTime) {
            _spendTime = 0.0f;
            ES2.Save<float>(_spendTime, gameKey + DataKey.TAG_SPEND_TIME);
        }
        Debug.Log("経過時間:" + _spendTime + " gamekey:" + gameKey);
        _spendTime = Mathf.Clamp(_spendTime, 0.0f, _endTime /* 20ふn×(19時-ネムケ)*/ );

        _isLoad = true;
    }

    public void reloadData() {
        _onceLoad = false;
    }

    private void Update() {
        // While fading or paused, time stands still and progress is saved once when that state
        // begins.
        if (FadeManager.Instance.isFading || _pause) {
            if (!_onceSave) {
                saveDay();
                _onceSave = true;
            }
            return;
        } else {
            _onceSave = false;
        }
        //シーン名確認
        string sceneName = SceneManager.GetActiveScene().name;
        if (!isGamePlayScene(sceneName)) {
            return; //終了
        }
        //シーン名確認(BaseCamp)
        if (sceneName.Contains("BaseCamp")) {
            return; //終了
        }

        //経過時間の更新
        _spendTime += Time.deltaTime;
        // Clamping holds the time at _endTime until gotoNextDay or a reload resets it, so the
        // end-of-day check below stays true.
        _spendTime = Mathf.Clamp(_spendTime, 0.0f, _endTime /* 20ふn×(19時-ネムケ)*/ );

        //1日の経過時間を超えた時
        if (_spendTime >= _endTime /* 20ふn×(19時-ネムケ)*/ ) {
            Debug.Log("1日 経過時間:" + _spendTime + " 終了時間:" + _endTime);
            var player = GameObject.Find("Player");
            // The touch is only broken when a Player exists. It then needs a PlayerCenter child
            // and a PlayerTouch component.
            if (player) {
                var center = player.transform.Find("PlayerCenter").gameObject;
                var touch = player.GetComponent<PlayerTouch>();
                // The break point is the player's local position plus its centre child's local
                // offset.
                touch.breakTouch(player.transform.localPosition + center.transform.localPosition);
            }

            var dayNext = AllDataAccessor.Instance.getNextDay();
            StartCoroutine(dayNext.readyTomorrowCoroutine(_dayEndWindow, true, false, true));
        }
    }

    public void applicationPause(bool pause) {
        if (pause) {
            saveDay();
        }
    }

    public float getSpendTime() {
        return _spendTime;
    }

    /// <summary>
    /// With the default truth=true the real count is returned; with false, 999998 is returned once
    /// the count has wrapped.
    /// </summary>
    public int getSpendDay(bool truth = true) {
        if (_spendDayMax && !truth) {
            return 999998;
        }
        return _spendDay;
    }

    public void gotoNextDay() {
        //1日の時間経過をリセット
        _spendTime = 0.0f;
        //日数のカウントアップ
        _spendDay++;

        Debug.Log("gotoNextDay:" + _spendDay);
        //上限値の確認
        if (_spendDay >= 999998) {
            var modeGetter = AllDataAccessor.Instance.getMode();
            string gameKey = modeGetter.addModeInfo(DataKey.DATAKEY_GAME_INFO, modeGetter.getMode());
            ES2.Save<bool>(true, gameKey + DataKey.TAG_SPEND_DAY_MAX);
            _spendDayMax = true;
            _spendDay = 0;
            removeItemCreateInfo();
        }

        // The new day is stored only if a load has already happened.
        saveDay();
    }

    private void saveDay() {
        if (!_isLoad) {
            return;
        }

        var modeGetter = AllDataAccessor.Instance.getMode();
        string gameKey = modeGetter.addModeInfo(DataKey.DATAKEY_GAME_INFO, modeGetter.getMode());
        //経過時間を保存
        ES2.Save<float>(_spendTime, gameKey + DataKey.TAG_SPEND_TIME);
        //日数を保存
        ES2.Save<int>(_spendDay, gameKey + DataKey.TAG_SPEND_DAYS);

        Debug.Log("Save gameKey" + gameKey + " day:" + _spendDay + " time:" + _spendTime);
    }

    private void removeItemCreateInfo() {
        var modeGetter = AllDataAccessor.Instance.getMode();
        string itemCreateInfoKey = modeGetter.addModeInfo(DataKey.DATAKEY_ONMAP_ITEM_INFO, modeGetter.getMode());
        ES2.Delete(itemCreateInfoKey);
    }

    /// <summary>
    /// A name containing Title, Gallery or Ending is treated as outside play. Every other scene,
    /// BaseCamp included, counts as a play scene.
    /// </summary>
    private bool isGamePlayScene(string sceneName) {
        if (sceneName.Contains("Title") || sceneName.Contains("Gallery") || sceneName.Contains("Ending")) {
            return false;
        }
        return true;
    }
}
