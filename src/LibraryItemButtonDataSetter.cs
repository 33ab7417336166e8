/*
 * Fills a library grid button in one of two ways: with an item's image and the details its info
 * view needs, or with a question-mark image and a button that can't be pressed. Both paths need a
 * child named ItemImage holding an Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibraryItemButtonDataSetter : ItemPrefabDataSetter
{
    /// <summary>
    /// アイテム情報表示画面
    /// </summary>
    [SerializeField]
    private GameObject _itemInfoWindow;

    /// <summary>
    /// アイテム情報持ってるやつ
    /// </summary>
    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    /// <summary>
    /// ？マーク画像
    /// </summary>
    [SerializeField]
    private Sprite _questionImage;

    /// <summary>
    /// 値セット
    /// </summary>
    /// <param name="index"></param>
    /// <param name="prefab"></param>
    /// <param name="info"></param>
    /// <param name="durable"></param>
    public override void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1)
    {
        Image itemImage = prefab.transform.Find("ItemImage").GetComponent<Image>();
        ItemInfoViewButton infoView = prefab.GetComponent<ItemInfoViewButton>();
        Button button = prefab.GetComponent<Button>();
        button.interactable = true;
        // Given the new sprite before it is assigned to the image.
        changeFrameSize(itemImage, info.Image);
        itemImage.sprite = info.Image;
        infoView.ItemInfo = info;
        infoView.Durable = durable;
        infoView.ViewWindow = _itemInfoWindow;
        infoView.InfoKeeper = _infoKeeper;
        // LibraryPrefabCreator passes the on-page slot here, not the master item index.
        infoView.Index = index;
        Color color = itemImage.color;
        // Forces full opacity, whatever alpha the prefab's image starts with.
        color.a = 1.0f;
        itemImage.color = color;
    }

    /// <summary>
    /// クエッションマークセット
    /// </summary>
    public void setQuestionImage(GameObject prefab)
    {
        Image itemImage = prefab.transform.Find("ItemImage").GetComponent<Image>();
        Button button = prefab.GetComponent<Button>();
        itemImage.sprite = _questionImage;
        // Only the sprite and the button state change here, so alpha and the info view keep the
        // prefab's values.
        button.interactable = false;
    }
}
