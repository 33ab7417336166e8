/*
 * Brings saved data up to the current layout at startup and resets a playthrough on demand. Awake
 * reads the stored version from PlayerPrefs, and initGameData runs each migration whose threshold
 * is above that version, saving the new version after each one, so a fresh install runs all of
 * them in order. Values are written with ES2 under keys built from DataKey constants, and per-mode
 * keys pass through ModeGetter.addModeInfo with a mode flag. Start then applies the saved master
 * volume. initClear deletes one mode's saves, re-seeds defaults and makes the bag handler and day
 * timer reload.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitData : MonoBehaviour
{
    /// <summary>ギャラリーのスプライトリスト</summary>
    [SerializeField]
    private GalleryImageList _galleryImageList = null;

    /// <summary>重要データ削除管理クラス</summary>
    [SerializeField]
    private DoubleImportantItemDeleteHandler _importantDelete = null;

    /// <summary>レシピ本確認初期化</summary>
    [SerializeField]
    private InitLibraryItemListHandler _initLibrary = null;

    /// <summary>初期化を行うかどうか</summary>
    [SerializeField]
    private bool _init = true;

    /// <summary>
    /// Both Awake and Start check _init first, so a disabled instance touches no saved data.
    /// </summary>
    private void Awake()
    {
        //データを初期化しない場合終わる
        if (!_init)
        {
            return;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first launch counts as version 0
        // and runs every migration.
        int version = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION);
        // The migrations are cumulative. A stored 101 skips the first two and runs only
        // initVersion104, then saves 104. A stored 104 or higher runs none.
        Debug.Log("version:" + version);

        //データの初期化を行う
        initGameData(version);

        //常に初期化するデータ
        alwaysInitData();
    }

    /// <summary>
    /// Start runs after every Awake, so the volume saved by initVersion100, which is 0 on a fresh
    /// install, already exists when it is loaded here.
    /// </summary>
    private void Start()
    {
        //データを初期化しない場合終わる
        if (!_init)
        {
            return;
        }

        //音量情報読込
        float volume = ES2.Load<float>(DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FLOAT_SOUND);

        //音量設定
        SoundManager.Instance.SetMasterVolume(volume);
    }

    /// <summary>データの初期化を行う</summary>
    public void initGameData(int version)
    {
        //バージョン100未満
        if (version < 100)
        {
            //データの初期化
            initVersion100();

            //バージョンのセーブ
            PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_VERSION, 100);
        }

        //バージョン101未満
        if (version < 101)
        {
            //データの初期化
            initVersion101();

            //バージョンのセーブ
            PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_VERSION, 101);
        }

        //バージョン104未満
        if (version < 104)
        {
            //データの初期化
            initVersion104();

            //バージョンのセーブ
            PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_VERSION, 104);
        }
    }

    /// <summary>全てのデータを初期化する</summary>
    public void initClear()
    {
        //モードの取得
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        //ゲーム情報削除
        string key = mode.addModeInfo(DataKey.DATAKEY_GAME_INFO, true);
        // Every key here is built with mode flag true, so only that mode's game, item, player,
        // on-map item and event entries are deleted; the other mode's saves stay.
        ES2.Delete(key);

        //アイテム情報削除
        key = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, true);
        ES2.Delete(key);

        //プレイヤー情報削除
        key = mode.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, true);
        ES2.Delete(key);

        //マップ上のアイテム情報削除
        key = mode.addModeInfo(DataKey.DATAKEY_ONMAP_ITEM_INFO, true);
        // On-map item data is only deleted here; none of the init calls below re-saves it.
        ES2.Delete(key);

        //イベント情報削除
        key = mode.addModeInfo(DataKey.DATAKEY_EVENT_INFO, true);
        // Defaults are re-saved before the bag handler and day timer reload, so both read the
        // fresh values. initEventInfo(true) writes event keys without a mode prefix and leaves
        // tutorial, gallery and ending flags alone.
        ES2.Delete(key);

        //ゲーム情報初期化
        initGameInfo100(true);

        //アイテム情報初期化
        initItemInfo100(true);

        //プレイヤー情報初期化
        initPlayerInfo100(true);

        //イベント情報初期化
        initEventInfo(true);

        //アイテムデータリロード
        AllDataAccessor.Instance.getBagHandler().reloadData();

        //時間管理リロード
        AllDataAccessor.Instance.getDayTimer().reloadData();
    }

    /// <summary>バージョン100のデータを初期化する</summary>
    private void initVersion100()
    {
        //グローバルなデータ初期化
        //音量情報
        ES2.Save<float>(0f, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FLOAT_SOUND);
        //生存モードかどうか
        ES2.Save<bool>(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_MODE_SUVIVAL);
        //フリーオープン
        ES2.Save<bool>(false, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_FREE_OPEN);

        //モードで分けて実行
        bool modeState = true;
        // Two passes, first with modeState true and then false, seed game, item and player
        // defaults for both modes. Event info is seeded once after the loop, because its keys
        // carry no mode prefix, and passing false also seeds the tutorial, gallery and ending
        // flags.
        for (int i = 0; i < 2; i++)
        {
            //それぞれの子供データ
            //ゲーム全体情報初期化
            initGameInfo100(modeState);

            //アイテム情報初期化
            initItemInfo100(modeState);

            //プレイヤー情報初期化
            initPlayerInfo100(modeState);

            //モード状態変更
            modeState = !modeState;
        }

        //イベント情報初期化
        initEventInfo(false);

        Debug.Log("initversion100");
    }

    /// <summary>バージョン101のデータを初期化する</summary>
    private void initVersion101()
    {
        //うまく入っていないアイテム情報を削除する
        _importantDelete.deleteDoubleImportantItem(true);
        // Runs for both mode flags so both modes' item data are cleaned.
        _importantDelete.deleteDoubleImportantItem(false);

        Debug.Log("initversion101");
    }

    /// <summary>バージョン104のデータを初期化する</summary>
    private void initVersion104()
    {
        //初めての図鑑データの初期化
        _initLibrary.initLibraryList();
    }

    /// <summary>ゲーム全体情報を初期化</summary>
    /// <param name="modeState">どのモードか</param>
    private void initGameInfo100(bool modeState)
    {
        //モードの取得
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        //キー
        string key = DataKey.DATAKEY_GAME_INFO;

        //経過時間
        ES2.Save<float>(0f, mode.addModeInfo(key, modeState) + DataKey.TAG_SPEND_TIME);

        //合計経過日数
        ES2.Save<int>(0, mode.addModeInfo(key, modeState) + DataKey.TAG_SPEND_DAYS);

        //限界日数
        ES2.Save<bool>(false, mode.addModeInfo(key, modeState) + DataKey.TAG_SPEND_DAY_MAX);

        // Each mode's clock starts at 0 seconds and 0 elapsed days with the day-limit flag false;
        // DayEyecatch shows that as day 1.
        Debug.Log("save: GameInfo");
    }

    /// <summary>アイテム情報の初期化</summary>
    /// <param name="modeState">どのモードか</param>
    private void initItemInfo100(bool modeState)
    {
        //モードの取得
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        //キー
        string key = DataKey.DATAKEY_ITEM_INFO;

        //バッグ初期
        ES2.Save<ItemSaveInfo>(new List<ItemSaveInfo>(), mode.addModeInfo(key, modeState) + DataKey.TAG_ITEM_BAG);

        //ボックス初期
        ES2.Save<ItemSaveInfo>(new List<ItemSaveInfo>(), mode.addModeInfo(key, modeState) + DataKey.TAG_ITEM_BOX);

        //所得アイテムリスト
        ES2.Save<bool>(new List<bool>(), mode.addModeInfo(key, modeState) + DataKey.TAG_ITEM_GET);

        //アイテムボックスの格納数。レベルにより増減する
        ES2.Save<int>(ConstData.NUM_ITEMBOX, mode.addModeInfo(key, modeState) + DataKey.TAG_ITEMBOX_NUM);

        //クラフト元アイテムリストを初期化する
        ES2.Save<bool>(new List<bool>(), mode.addModeInfo(key, modeState) + DataKey.TAG_INVENTION);

        //料理を初回焼いたかどうか
        ES2.Save<bool>(false, mode.addModeInfo(key, modeState) + DataKey.TAG_COOKING_FIRE);

        //ベッドのレベル
        ES2.Save<int>(1, mode.addModeInfo(key, modeState) + DataKey.TAG_BED_LEVEL);

        //アイテムボックスのレベル
        ES2.Save<int>(1, mode.addModeInfo(key, modeState) + DataKey.TAG_ITEMBOX_LEVEL);
    }

    /// <summary>プレイヤー情報の初期化</summary>
    /// <param name="modeState">どのモードか</param>
    private void initPlayerInfo100(bool modeState)
    {
        //モードの取得
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        //キー
        string key = DataKey.DATAKEY_PLAYER_INFO;

        //プレイヤー位置
        Vector3 position = new Vector3(ConstData.INIT_VALUE, ConstData.INIT_VALUE, ConstData.INIT_VALUE);
        // Per mode, every position axis gets ConstData.INIT_VALUE, hunger starts at 100, body
        // angle at 270 degrees, and both morning values at ConstData.TIME_START_DAY.
        ES2.Save<Vector3>(position, mode.addModeInfo(key, modeState) + DataKey.TAG_PLAYER_POSITION);

        //シーン内容
        string sceneName = string.Empty;
        // Both the current scene and the start scene are saved as empty strings.
        ES2.Save<string>(sceneName, mode.addModeInfo(key, modeState) + DataKey.TAG_PLAYER_SCENE);

        //空腹
        ES2.Save<float>(100f, mode.addModeInfo(key, modeState) + DataKey.TAG_PLAYER_HUNGRY);

        //体の角度
        ES2.Save<float>(270f, mode.addModeInfo(key, modeState) + DataKey.TAG_PLAYER_ANGLE);

        //そこからベッド移動の消費時間
        ES2.Save<int>(ConstData.TIME_START_DAY, mode.addModeInfo(key, modeState) + DataKey.TAG_PLAYER_MORNING);

        //そこからベッド移動の消費時間
        ES2.Save<int>(ConstData.TIME_START_DAY, mode.addModeInfo(key, modeState) + DataKey.TAG_PLAYER_MORNING_FAST);

        //空白
        ES2.Save<string>(string.Empty, mode.addModeInfo(key, modeState) + DataKey.TAG_PLAYER_START_SCENE);
    }

    /// <summary>イベント情報の初期化</summary>
    /// <param name="clear">全消去かどうか</param>
    private void initEventInfo(bool clear)
    {
        //キー
        string key = DataKey.DATAKEY_EVENT_INFO;

        //橋を直したかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_BRIDGE_REPAIR);

        //洞窟の石を割ったかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_ROCK_BREAK);

        //コウモリ撤去
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_BAT_REMOVE);

        //猿助けたかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_MONKEY_RESCUE);

        //ツタを登ったかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_IVY_CLIMB);

        //大きな鳥にあげたかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_BIG_BIRD);

        //空腹度合い
        ES2.Save<float>(0f, key + DataKey.TAG_EVENT_BIG_BIRD_HUNGRY);

        //一つ目の輪っかを入れたかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_INTO_POND_DISK);

        //2つ目のロッドを入れたかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_INTO_POND_ROD);

        //輪っかの所得数
        List<bool> addList = new List<bool>();
        // The disk list always holds three false entries.
        for (int i = 0; i < 3; i++)
        {
            addList.Add(false);
        }
        ES2.Save<bool>(addList, key + DataKey.TAG_EVENT_COME_OUT_DISK);

        //ロッドの所得数
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_COME_OUT_ROD);

        //東の遺跡のとびら
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_RUIN1_DOOR);

        //北の遺跡のとびら
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_RUIN2_DOOR);

        //ロボットにエンジンあげたかどうか
        ES2.Save<bool>(true, key + DataKey.TAG_EVENT_ROBOT_ENGINE);

        //ロボットに燃料あげたかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_ROBOT_FUEL);

        //ボートを修理したかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_BOAT_REPAIR);

        //ボートを燃料をいれたかどうか
        ES2.Save<bool>(false, key + DataKey.TAG_EVENT_BOAT_FUEL);

        //クリアしたエンディング名
        ES2.Save<string>(string.Empty, key + DataKey.TAG_EVENT_CLEAR_NAME);

        //デバッグでの全生成フラグ
        ES2.Save<bool>(false, key + DataKey.TAG_DEBUG_ITEM_FULL_CREATE);

        //オープニングムービーの再生状態
        ES2.Save<bool>(false, key + DataKey.TAG_MOVIE_OPENING);

        //生存モードのイベント情報を初期化しない
        if (!clear)
        {
            //イベント情報初期化
            //チュートリアルの初期化
            List<bool> tutorialDoneNormal = new List<bool>();
            // Only a call with clear false reaches this block, so initClear, which passes true,
            // keeps tutorial, gallery and ending progress. The tutorial list gets one false entry
            // per TUTORIAL_KIND name: five enum names give five flags.
            for (int i = 0, l = System.Enum.GetNames(typeof(ConstData.TUTORIAL_KIND)).Length; i < l; i++)
            {
                tutorialDoneNormal.Add(false);
            }
            ES2.Save<bool>(tutorialDoneNormal, key + DataKey.TAG_EVENT_TUTORIAL);

            //ギャラリースプライト
            List<bool> galleryBoolListNormal = new List<bool>();
            // The gallery list gets one false entry per sprite in _galleryImageList, so this
            // branch needs that inspector reference assigned.
            for (int i = 0; i < _galleryImageList.getSpriteCount(); i++)
            {
                galleryBoolListNormal.Add(false);
            }
            ES2.Save<bool>(galleryBoolListNormal, key + DataKey.TAG_EVENT_GALLERY);

            // These flags, like the lists above, are written only on the clear-false path.
            ES2.Save<bool>(false, key + DataKey.TAG_EVENT_GALLERY_NEW);
            ES2.Save<bool>(false, key + DataKey.TAG_EVENT_ROBOT_ENDING);
            ES2.Save<bool>(false, key + DataKey.TAG_EVENT_BOAT_ENDING);
        }
    }

    /// <summary>常に初期化するデータ</summary>
    private void alwaysInitData()
    {
    }
}
