/*
 * Gives other scripts one scene-wide entry point to shared game systems: the item list, bag
 * handler, day timer, next-day handler, visibility control, mode, hunger, craft and invention
 * detector, and the morning eyecatch object, all assigned in the inspector. The lazy Instance
 * property finds this component on first use and caches it, and callers such as DayEyecatch and
 * InitData reach the systems through it. Each getter returns its serialized reference as is, so it
 * stays null until assigned in the inspector.
 */
using UnityEngine;

public class AllDataAccessor : MonoBehaviour
{
    /// <summary>アイテム全体</summary>
    [SerializeField]
    private AllItemList _allItemList = null;

    /// <summary>アイテム情報</summary>
    [SerializeField]
    private ItemBagDataHandler _bagHandler = null;

    /// <summary>経過時間情報</summary>
    [SerializeField]
    private DayTimer _dayTimer = null;

    /// <summary>日付の変更を行う</summary>
    [SerializeField]
    private DayTimeNextHandler _nextDay = null;

    /// <summary>表示を管理する</summary>
    [SerializeField]
    private VisibleObject _visible = null;

    /// <summary>モード情報</summary>
    [SerializeField]
    private ModeGetter _mode = null;

    /// <summary>朝を告げるeyecatchobj</summary>
    [SerializeField]
    private GameObject _dayEyecatch = null;

    /// <summary>空腹を受け取る</summary>
    [SerializeField]
    private HungryUpdator _hungry = null;

    /// <summary>クラフトと発明のシステム</summary>
    [SerializeField]
    private CraftInventionDetector _craftInvention = null;

    /// <summary>シングルトン</summary>
    private static AllDataAccessor _instance;
    public static AllDataAccessor Instance
    {
        get
        {
            // The search runs only while the cached reference compares equal to null, which in
            // Unity includes a destroyed object, so the next access searches again. With no
            // instance in the scene, an error is logged and null is returned, and any chained
            // getter call then throws.
            if (_instance == null)
            {
                //インスタンスを探す
                _instance = (AllDataAccessor)FindObjectOfType(typeof(AllDataAccessor));
                if (_instance == null)
                {
                    Debug.LogError(typeof(AllDataAccessor) + "is nothing");
                }
            }
            return _instance;
        }
    }

    /// <summary>アイテムリストを受け渡す</summary>
    public AllItemList getAllItemList()
    {
        return _allItemList;
    }

    /// <summary>アイテム情報のハンドラを受け渡す</summary>
    public ItemBagDataHandler getBagHandler()
    {
        return _bagHandler;
    }

    /// <summary>時間取得システムを受け渡す</summary>
    public DayTimer getDayTimer()
    {
        return _dayTimer;
    }

    /// <summary>次の日への遷移を管理するシステムを受け渡す</summary>
    public DayTimeNextHandler getNextDay()
    {
        return _nextDay;
    }

    /// <summary>描画を見えるか見ないかを送る</summary>
    public void viewDontDestory(bool view)
    {
        // The flag is inverted because reverseVisibleObject takes a hide flag.
        // DontDestoryVisibleList passes true for scenes on its hide list, so view true here passes
        // false.
        _visible.reverseVisibleObject(!view);
    }

    /// <summary>モードセーブのデータを受け渡す</summary>
    public ModeGetter getMode()
    {
        return _mode;
    }

    /// <summary>朝に出すイベントスプライト</summary>
    public GameObject getDayEyecatch()
    {
        return _dayEyecatch;
    }

    /// <summary>空腹を受け渡す</summary>
    public HungryUpdator getHungry()
    {
        return _hungry;
    }

    /// <summary>クラフトと発明のシステムを受け渡す</summary>
    public CraftInventionDetector getCraftInvetion()
    {
        return _craftInvention;
    }
}
