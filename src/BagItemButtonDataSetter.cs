/*
 * Fills one bag slot button with an item's data. It resizes the image frame with the base class's
 * changeFrameSize, sets the sprite, and gives the ItemInfoViewButton what it needs to open the
 * detail window. That includes the shared ItemInfoKeeper and the slot's bag position.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagItemButtonDataSetter : ItemPrefabDataSetter
{
    /// <summary>
    /// アイテム詳細ウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject _itemInfoWindow;

    /// <summary>
    /// アイテム一覧（バッグ）ウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject _bagWindow;

    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    #region public


    /// <summary>
    /// index is the bag position. When the button is clicked it becomes ItemInfoKeeper.ItemIndex,
    /// which the eat and delete buttons use as the place to remove from.
    /// </summary>
    public override void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1)
    {
        Image materialImage = prefab.transform.Find("ItemImage").GetComponent<Image>();
        ItemInfoViewButton infoButton = prefab.GetComponent<ItemInfoViewButton>();
        //フレームのサイズを変更
        changeFrameSize(materialImage, info.Image);

        materialImage.sprite = info.Image;
        infoButton.ItemInfo = info;
        infoButton.Durable = durable;
        infoButton.ViewWindow = _itemInfoWindow;
        infoButton.BagWindow = _bagWindow;
        infoButton.InfoKeeper = _infoKeeper;
        infoButton.Index = index;
        //プレハブボタンの画像の透明度を100%にする
        Color buttonColor = materialImage.color;
        buttonColor.a = 1;
        materialImage.color = buttonColor;
    }

    #endregion
}
