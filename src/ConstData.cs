/// <summary>
/// Gathers the enums and constants shared across the game: touch phases, tutorial and event kinds,
/// directions, item kinds, message windows, day timing, bag and storage limits, hunger and gallery
/// sizes.
/// </summary>
public enum TouchInfo {
    /// <summary>
    /// 99 lies outside the TouchPhase values, so None never collides with a real phase.
    /// </summary>
    None = 99,
    Began = UnityEngine.TouchPhase.Began,
    Moved = UnityEngine.TouchPhase.Moved,
    Stationary = UnityEngine.TouchPhase.Stationary,
    Ended = UnityEngine.TouchPhase.Ended,
    Canceled = UnityEngine.TouchPhase.Canceled
}

public static class ConstData  {
    public enum TUTORIAL_KIND {
        START_MESSAGE,
        SEARCH,
        HUNGRY,
        QUESTION,
        SLEEP,
        INVENTION,
        GALLERY
    }

    public enum EVENT_KIND {
        QUESTION = 0,
        FISHING,
        ATTENTION,
        START_MESSAGE,
        DOOR,
    }

    /// <summary>
    /// The values are powers of two, so directions can be combined into one mask, e.g. UP | RIGHT =
    /// 3.
    /// </summary>
    public enum DIR_KIND{
        UP = 1,
        RIGHT = 2,
        DOWN = 4,
        LEFT = 8,
    }

    public enum ITEM_KIND {
        MATERIAL,
        HEAL
    }

    public enum MESSAGE_WINDOW {
        MESSAGE = 0,
        SELECT,
        DECISION,
        EVENT
    }

    /// <summary>
    /// 初期値
    /// </summary>
    public const float INIT_VALUE = -999;

    /// <summary>
    /// 1時間の流れる速度
    /// </summary>
    public const float TIME_HOUR = 20f;

    /// <summary>
    /// These are hours of the day. SunsetHandler sets the day length to (TIME_END_DAY - saved
    /// morning) × TIME_HOUR, so a morning of 10 gives 9 × 20 = 180.
    /// </summary>
    public const int TIME_START_DAY = 10, TIME_END_DAY = 19;
    public const int TIME_BED_EALY = 2;

    /// <summary>
    /// 最大生き残る日
    /// </summary>
    public const int MAX_DAY = 999999;

    /// <summary>
    /// 空腹が進む速さ
    /// </summary>
    public const float TIME_HUNGRY_SPEED = 3f;

    /// <summary>
    /// バッグの大きさ
    /// </summary>
    public const int MAX_BAG = 16;

    /// <summary>
    /// ベッドのレベも
    /// </summary>
    public const int MAX_LEVEL_BED = 3;
    public const int MAX_LEVEL_ITEMBOX = 3;

    public const int NUM_ITEMBOX = 8;

    /// <summary>
    /// 次の日に行ったときに下がる空腹度
    /// </summary>
    public const float NEXTDAY_FALL_HUNGRY = 100;

    public const float HUNGRY_DANGER = 20f;

    /// <summary>
    /// ギャラリーの表示数
    /// </summary>
    public const int NUM_GALLERY_VIEW = 9;


}
