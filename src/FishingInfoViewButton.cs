/*
 * Backs one rod button in the rod-selection list. FishingRodButtonDataSetter fills its write-only
 * properties. A touch puts the item into the shared info keeper, opens the view window and passes
 * the rod, its durability and its index to the fishing event.
 */
using UnityEngine;

public class FishingInfoViewButton : MonoBehaviour {

    /// <summary>食べ物表記用ラベル</summary>
    [SerializeField]
    UnityEngine.UI.Image _eatLabel;

    /// <summary>このプレハブのデータ</summary>
    MaterialItemInfo _itemInfo;
    int _durable;

    /// <summary>つりイベント</summary>
    FishingEventHandler _fishingEvent;
    /// <summary>情報キーパー</summary>
    ItemInfoKeeper _infoKeeper;
    /// <summary>ビューウィンドウゲームオブジェクト</summary>
    GameObject _itemViewWindow;
    /// <summary>自分のインデックス</summary>
    int _index;

    /// <summary>プレハブ情報</summary>
    public MaterialItemInfo ItemInfo {
        // Setting the item also refreshes the eat label immediately, so the item must be set
        // before the label can reflect it.
        set { _itemInfo = value; changeShowEatLabel(); }
    }

    /// <summary>プレハブ耐久値情報</summary>
    public int Durable {
        set { _durable = value; }
    }

    /// <summary>釣りイベント</summary>
    public FishingEventHandler FishingEvent {
        set { _fishingEvent = value; }
    }

    /// <summary>情報キーパー</summary>
    public ItemInfoKeeper InfoKeeper {
        set { _infoKeeper = value; }
    }

    /// <summary>ビューウィンドウゲームオブジェクト</summary>
    public GameObject ItemViewWindow {
        set { _itemViewWindow = value; }
    }

    /// <summary>インデックス</summary>
    public int Index {
        set { _index = value; }
    }

    void Awake() {
    }

    public void touchFishingRodButton() {
        // Until FishingEvent has been set, a touch does nothing.
        if (_fishingEvent == null) return;
        _infoKeeper.ItemInfo = _itemInfo;
        _infoKeeper.ItemIndex = _index;
        _itemViewWindow.SetActive(true);
        // The durability and index passed here are what the fishing event later uses for its break
        // check and for durableDown.
        _fishingEvent.selectRod(_itemInfo, _durable, _index);
    }

    /// <summary>食べ物かどうかの判定</summary>
    void changeShowEatLabel() {
        // The label is shown only when the item has a HealItemInfo component.
        HealItemInfo healInfo = _itemInfo.GetComponent<HealItemInfo>();
        if(healInfo != null) {
            _eatLabel.gameObject.SetActive(true);
        }
        else {
            _eatLabel.gameObject.SetActive(false);
        }
    }
}
