using UnityEngine;

/// <summary>
/// A DATAKEY value names the Easy Save 2 file, and a TAG value starting with ?tag= names an entry
/// inside it. Full keys are built by joining them, for example DATAKEY_ITEM_INFO followed by
/// TAG_ITEM_BAG.
/// </summary>
public static class DataKey
{
    //ゲームのバージョンを保存

    /// <summary>
    /// ゲームのバージョンを保存するキー
    /// </summary>
    public static string DATAKEY_INT_GAME_VERSION = "SytalorDatakeyIntGameVersion";

    //ゲーム基本情報
    /* 基本的にゲーム中使わない情報なので、モードに対応しない */

    /// <summary>
    /// ゲーム基本情報を保存するキー
    /// </summary>
    public static string DATAKEY_GAME_BASE_INFO = "SytalorDatakeyGameBaseInfo";

    /// <summary>
    /// 音の設定の保存のタグ
    /// </summary>
    public static string TAG_FLOAT_SOUND = "?tag=sound";

    /// <summary>
    /// ゲームのモードの保存のタグ
    /// </summary>
    public static string TAG_MODE_SUVIVAL = "?tag=survivalMode";

    /// <summary>
    /// フリー表示が解放されているかのタグ
    /// </summary>
    public static string TAG_FREE_OPEN = "?tag=freeOpen";


    //アイテム情報
    //モードに対応

    /// <summary>
    /// アイテムの所持情報のセーブキー
    /// </summary>
    public static string DATAKEY_ITEM_INFO = "SytalorDatakeyItemInfo";

    /// <summary>
    /// バッグの中身のタグ
    /// </summary>
    public static string TAG_ITEM_BAG = "?tag=itemBagIndex";

    /// <summary>
    /// ボックスの中身のタグ
    /// </summary>
    public static string TAG_ITEM_BOX = "?tag=itemBoxIndex";

    /// <summary>
    /// ゲームクリアに必要なアイテム情報
    /// </summary>
    public static string TAG_ITEM_GET = "?tag=itemGet";

    /// <summary>
    /// アイテム図鑑の情報
    /// </summary>
    public static string TAG_ITEM_GET_LIBRARY = "?tag=itemGetLibrary";

    /// <summary>
    /// 発明した物のタグ
    /// </summary>
    public static string TAG_INVENTION = "?tag=invention";

    /// <summary>
    /// ボックス追加で拡張した数の保存タグ
    /// </summary>
    public static string TAG_ITEMBOX_NUM = "?tag=itemBoxNum";

    /// <summary>
    /// 火おこしで拡張した数の保存タグ
    /// </summary>
    public static string TAG_COOKING_FIRE = "?tag=cookingFire";

    /// <summary>
    /// ベッドで拡張した数の保存タグ
    /// </summary>
    public static string TAG_BED_LEVEL = "?tag=bedLevel";

    /// <summary>
    /// ボックスのLvの保存タグ
    /// </summary>
    public static string TAG_ITEMBOX_LEVEL = "?tag=itemboxLevel";

    /// <summary>
    /// 空き瓶を飲んだという保存タグ
    /// </summary>
    public static string TAG_EMPTY_BOTTLE = "?tag=emptyBottle";

    //プレイヤー情報
    //モードに対応

    /// <summary>
    /// プレイヤー情報のセーブキー
    /// </summary>
    public static string DATAKEY_PLAYER_INFO = "SytalorDatakeyPlayerInfo";

    /// <summary>
    /// プレイヤーの位置を保存するタグ
    /// </summary>
    public static string TAG_PLAYER_POSITION = "?tag=playerPos";

    /// <summary>
    /// プレイヤーのシーンを保存するタグ
    /// </summary>
    public static string TAG_PLAYER_SCENE = "?tag=playerScene";

    /// <summary>
    /// プレイヤーの角度の保存するタグ
    /// </summary>
    public static string TAG_PLAYER_ANGLE = "?tag=playerAngle";

    /// <summary>
    /// プレイヤーの状態を保存する
    /// </summary>
    public static string TAG_PLAYER_HUNGRY = "?tag=playerHungry";

    /// <summary>
    /// 朝になったかの判定タグ
    /// </summary>
    public static string TAG_PLAYER_MORNING = "?tag=playerMorning";

    /// <summary>
    /// 朝を通常より早くするタグ
    /// </summary>
    public static string TAG_PLAYER_MORNING_FAST = "?tag=playerMorningFast";

    /// <summary>
    /// ゲームを開始するシーンを保存するタグ
    /// </summary>
    public static string TAG_PLAYER_START_SCENE = "?tag=playerStartScene";

    //ゲーム進行情報
    //モードに対応

    /// <summary>
    /// ゲーム進行情報のセーブキー
    /// </summary>
    public static string DATAKEY_GAME_INFO = "SytalorDatakeyGameInfo";

    /// <summary>
    ///ゲームのポイント保存タグ
    /// </summary>
    public static string TAG_SPEND_TIME = "?tag=spendTime";

    /// <summary>
    /// ゲームのポイント保存タグ
    /// </summary>
    public static string TAG_SPEND_DAYS = "?tag=spendDay";

    /// <summary>
    /// 最大ポイント保存タグ
    /// </summary>
    public static string TAG_SPEND_DAY_MAX = "?tag=spendDayMax";

    //イベント情報
    //モードに対応

    /// <summary>
    /// 遺跡情報のセーブキー
    /// </summary>
    public static string DATAKEY_EVENT_INFO = "SytalorDatakeyEventInfo";

    /// <summary>
    /// 橋の修復完了の保存タグ
    /// </summary>
    public static string TAG_EVENT_BRIDGE_REPAIR = "?tag=bridgeRepair";

    /// <summary>
    /// 道の障害物破壊のセーブタグ
    /// </summary>
    public static string TAG_EVENT_ROCK_BREAK = "?tag=rockBreak";

    /// <summary>
    /// 暗闇を解除したかの保存タグ
    /// </summary>
    public static string TAG_EVENT_BAT_REMOVE = "?tag=batRemove";

    /// <summary>
    /// 檻からの猿の救出したかどうかの保存タグ
    /// </summary>
    public static string TAG_EVENT_MONKEY_RESCUE = "?tag=monkeyRescue";

    /// <summary>
    /// ツタの登ったかどうかの保存タグ
    /// </summary>
    public static string TAG_EVENT_IVY_CLIMB = "?tag=ivyClimb";

    /// <summary>
    /// ハシビロコウイベントを達成したか保存するタグ
    /// </summary>
    public static string TAG_EVENT_BIG_BIRD = "?tag=bigBird";

    /// <summary>
    /// ハシビロコウに肉を上げたか保存するタグ
    /// </summary>
    public static string TAG_EVENT_BIG_BIRD_HUNGRY = "?tag=bigBirdHungry";

    /// <summary>
    /// 罠の破壊と作成を保存するタグ
    /// </summary>
    public static string TAG_EVENT_TRAP = "?tag=trap";

    /// <summary>
    /// 作った事がわかるタグ
    /// </summary>
    public static string TAG_EVENT_TRAP_CREATE = "?tag=createDay";

    /// <summary>
    /// 肉を設置しているか判定タグ
    /// </summary>
    public static string TAG_EVENT_TRAP_MEAT = "?tag=meat";

    /// <summary>
    /// 沼地用の円盤に乗ったタグ
    /// </summary>
    public static string TAG_EVENT_INTO_POND_DISK = "?tag=intoPondDisk";

    /// <summary>
    /// 沼地用の円盤を降りたタグ
    /// </summary>
    public static string TAG_EVENT_COME_OUT_DISK = "?tag=comeOutDisk";

    /// <summary>
    /// 沼地用の釣竿を獲得した事を保存するタグ
    /// </summary>
    public static string TAG_EVENT_INTO_POND_ROD = "?tag=intoPondRod";

    /// <summary>
    /// 沼地用の釣竿を降りたタグ
    /// </summary>
    public static string TAG_EVENT_COME_OUT_ROD = "?tag=comeOutRod";

    /// <summary>
    /// 遺物Dのアイテム獲得タグ
    /// </summary>
    public static string TAG_EVENT_RUIN1_DOOR = "?tag=ruin1Door";

    /// <summary>
    /// 遺物Eのアイテム獲得タグ
    /// </summary>
    public static string TAG_EVENT_RUIN2_DOOR = "?tag=ruin2Door";

    /// <summary>
    /// ロボット用のエンジンをセットした保存タグ
    /// </summary>
    public static string TAG_EVENT_ROBOT_ENGINE = "?tag=robotEngine";

    /// <summary>
    /// ロボット用のニトロが注入された保存タグ
    /// </summary>
    public static string TAG_EVENT_ROBOT_FUEL = "?tag=robotFuel";

    /// <summary>
    /// 船を修理した事を保存するタグ
    /// </summary>
    public static string TAG_EVENT_BOAT_REPAIR = "?tag=boatRepair";

    /// <summary>
    /// 船に宝石を入れた事を保存するタグ
    /// </summary>
    public static string TAG_EVENT_BOAT_FUEL = "?tag=boatFuel";

    /// <summary>
    /// ワープ次回使用可能を保存するタグ
    /// </summary>
    public static string TAG_EVENT_WARP = "?tag=warp";

    /// <summary>
    /// チュートリアルが有効の保存するタグ
    /// </summary>
    public static string TAG_EVENT_TUTORIAL = "?tag=tutorial";

    /// <summary>
    /// ギャラリーを見たかの保存するタグ
    /// </summary>
    public static string TAG_EVENT_GALLERY = "?tag=gallery";

    /// <summary>
    /// ギャラリーの新着情報の保存するタグ
    /// </summary>
    public static string TAG_EVENT_GALLERY_NEW = "?tag=galleryNew";

    /// <summary>
    /// デバッグ用アイテムボタンを使ったかを保存するタグ
    /// </summary>
    public static string TAG_DEBUG_ITEM_FULL_CREATE = "?tag=debugItemFullCreate";

    public static string TAG_EVENT_CLEAR_NAME = "?tag=clearName";

    /// <summary>
    /// オープニングムービーを見たか保存するタグ
    /// </summary>
    public static string TAG_MOVIE_OPENING = "?tag=openingMovie";

    /// <summary>
    ///ロボットクリアのエンディングタグ付
    /// </summary>
    public static string TAG_EVENT_ROBOT_ENDING = "?tag=robotEnding";

    /// <summary>
    /// ボートクリアのエンディングタグ付
    /// </summary>
    public static string TAG_EVENT_BOAT_ENDING = "?tag=boatEnding";

    //オンマップのアイテム情報
    //モードに対応

    /// <summary>
    /// マップ上のアイテム情報のセーブキー
    /// </summary>
    public static string DATAKEY_ONMAP_ITEM_INFO = "SytalorDatakeyOnMapItemInfo";

    /// <summary>
    /// 土を掘った時に保存するタグ
    /// </summary>
    public static string TAG_CREATE_DAY = "?tag=createDay";

    /// <summary>
    /// アイテムを取得した事を保存するタグ
    /// </summary>
    public static string TAG_GET = "?tag=get";
}
