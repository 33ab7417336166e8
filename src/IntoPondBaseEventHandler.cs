/*
 * Base for events that throw an item into a pond. Item buttons call selectItem or cancelSelect to
 * record the choice. Two flags are cleared by the animation-end callbacks, so subclasses can wait
 * on them. PondKind lets the button setter pick which OK button to show and which items to accept.
 */
using UnityEngine;

/// <summary>
/// 池になにかを入れる共通事項
/// </summary>
public abstract class IntoPondBaseEventHandler : BaseEventHandler {

    public enum POND_KIND { DISK, ROD }

    /// <summary>池の種類</summary>
    [SerializeField]
    POND_KIND _pondKind;

    /// <summary>選択したアイテム</summary>
    protected MaterialItemInfo _selectItem;
    /// <summary>選択したアイテムのインデックス</summary>
    protected int _selectIndex;

    /// <summary>投げる演出あるかどうか</summary>
    protected bool _throughAnime = false;
    /// <summary>池のスプラッシュ演出あるかどうか</summary>
    protected bool _splashAnime = false;

    /// <summary>池の種類</summary>
    public POND_KIND PondKind {
        get { return _pondKind; }
    }

    /// <summary>入れるアイテムを選択する(プレハブの情報で使われます)</summary>
    public void selectItem(MaterialItemInfo info, int index) {
        _selectItem = info; _selectIndex = index;
    }

    /// <summary>入れるアイテム選択解除</summary>
    public void cancelSelect() {
        // The stored index is left as it was.
        _selectItem = null;
    }

    /// <summary>投げる演出が終了</summary>
    public void endthroughAnime() {
        // The water sound plays at the moment the throw animation reports its end.
        SoundManager.Instance.ManagerSE.playSoundEffect("sound_water");
        _throughAnime = false;
    }

    /// <summary>池が出現する演出が終わった</summary>
    public void endLakeSplashAnime() {
        _splashAnime = false;
    }
}
