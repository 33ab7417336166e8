/*
 * Configures the item list for a pond-throw event. OnEnable shows the OK button for the pond kind.
 * updateButtonState enables only the items isInfoCondition accepts. setInfoToPrefabData gives each
 * prefab its image and the references its IntoPondInfoViewButton needs.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntoPondButtonDataSetter : ItemPrefabDataSetter {

    /// <summary>池に投げ入れるイベント</summary>
    [SerializeField]
    IntoPondBaseEventHandler _intoPondEvent;
    /// <summary>情報キーパー</summary>
    [SerializeField]
    ItemInfoKeeper _infoKeeper;
    /// <summary>ビューウィンドウ</summary>
    [SerializeField]
    GameObject _itemViewWindow;

    /// <summary>OKボタンのリスト</summary>
    [SerializeField]
    List<GameObject> _okButtons;

    void OnEnable() {
        int changeOKButtonIndex = 0;
        // A DISK pond uses OK button 0 and a ROD pond uses button 1.
        if (_intoPondEvent.PondKind == IntoPondBaseEventHandler.POND_KIND.ROD) {
            changeOKButtonIndex = 1;
        }
        changeOKButton(changeOKButtonIndex);
    }

    /// <summary>
    /// ボタンのアクティブの状態を更新
    /// </summary>
    override public void updateButtonState(GameObject prefab, MaterialItemInfo info) {
        UnityEngine.UI.Button button = prefab.GetComponent<UnityEngine.UI.Button>();
        if (info != null && isInfoCondition(info)) {
            button.interactable = true;
        }
        else {
            button.interactable = false;
        }
    }

    /// <summary>プレハブにデータを入力 </summary>
    override public void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1) {
        UnityEngine.UI.Image image = prefab.transform.Find("ItemImage").GetComponent<UnityEngine.UI.Image>();
        IntoPondInfoViewButton viewButton = prefab.GetComponent<IntoPondInfoViewButton>();

        //イメージのサイズ調整
        changeFrameSize(image, info.Image);
        //プレハブのイメージを変更
        image.sprite = info.Image;

        viewButton.ItemInfo = info;
        viewButton.InfoKeeper = _infoKeeper;
        viewButton.ItemViewWindow = _itemViewWindow;
        viewButton.Index = index;
        viewButton.IntoPondEvent = _intoPondEvent;

        //アルファ値を戻す(アルファ値だけ変えて隠す作業をしているため)
        Color imageColor = image.color;
        // Images may have been hidden earlier by zeroing alpha alone, so alpha is restored to 1
        // here.
        imageColor.a = 1f;
        image.color = imageColor;
    }

    void changeOKButton(int index) {
        for (int i = 0; i < _okButtons.Count; i++) {
            // Only the button at the given index is active; an index beyond the list hides every
            // button.
            if (i == index) _okButtons[i].SetActive(true);
            else _okButtons[i].SetActive(false);
        }
    }

    bool isInfoCondition(MaterialItemInfo info) {
        //まずディスクの条件を整える
        if (_intoPondEvent.PondKind == IntoPondBaseEventHandler.POND_KIND.DISK) {
            string diskStr = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.DISK);
            string lightStr = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.RIGHT);
            if (info.Name.Contains(diskStr) && info.Name.Contains(lightStr)) {
                return true;
            }
        }

        //ボタンの共通事項
        //からのびんは入れてはいけない
        ChangeItemInfo change = info.GetComponent<ChangeItemInfo>();
        string emptyBottleStr = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.EMPTY_BOTTLE);
        // An item whose change item's name contains the empty-bottle text is refused in either
        // pond kind.
        if (change != null && change.ChangeItem.Name.Contains(emptyBottleStr)) {
            return false;
        }
        //重要アイテムは入れてはいけない
        if (!info.Important) {
            return true;
        }

        return false;
    }
}
