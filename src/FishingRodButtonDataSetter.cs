/*
 * Configures the rod-selection list. A button is interactable only when the item's name contains
 * the localized rod text. Each prefab gets its image and the references its FishingInfoViewButton
 * needs to report a selection.
 */
using UnityEngine;

public class FishingRodButtonDataSetter : ItemPrefabDataSetter {

    /// <summary>つりイベント</summary>
    [SerializeField]
    FishingEventHandler _fishingEvent;
    /// <summary>情報キーパー</summary>
    [SerializeField]
    ItemInfoKeeper _infoKeeper;
    /// <summary>ビューウィンドウ</summary>
    [SerializeField]
    GameObject _itemViewWindow;


    /// <summary>
    /// ボタンのアクティブの状態を更新
    /// </summary>
    override public void updateButtonState(GameObject prefab, MaterialItemInfo info) {
        UnityEngine.UI.Button button = prefab.GetComponent<UnityEngine.UI.Button>();
        string rodStr = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.ROD);
        // A null item and any item without the rod text both leave the button disabled.
        if (info != null && info.Name.Contains(rodStr)) {
            button.interactable = true;
        }
        else {
            button.interactable = false;
        }
    }

    /// <summary>プレハブにデータを入力 </summary>
    override public void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1) {
        UnityEngine.UI.Image image = prefab.transform.Find("ItemImage").GetComponent<UnityEngine.UI.Image>();
        FishingInfoViewButton viewButton = prefab.GetComponent<FishingInfoViewButton>();

        //イメージのサイズ調整
        changeFrameSize(image, info.Image);
        //プレハブのイメージを変更
        image.sprite = info.Image;

        // Setting ItemInfo first also updates the eat label on the button.
        viewButton.ItemInfo = info;
        viewButton.Durable = durable;
        viewButton.InfoKeeper = _infoKeeper;
        viewButton.ItemViewWindow = _itemViewWindow;
        viewButton.Index = index;
        viewButton.FishingEvent = _fishingEvent;

        //アルファ値を戻す(アルファ値だけ変えて隠す作業をしているため)
        Color imageColor = image.color;
        // Images may have been hidden earlier by zeroing alpha alone, so alpha is forced back to 1
        // here.
        imageColor.a = 1f;
        image.color = imageColor;
    }
}
