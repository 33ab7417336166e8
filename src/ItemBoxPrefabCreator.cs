/*
 * Fills the item box view with one button object per slot for a page. It reads the box size saved
 * for the current mode and caps it at sixteen. Each slot's box index is mapped through the box
 * handler to a master-list item and its durability. It runs for the current page on enable, and
 * ItemBoxPageManager calls it again after each page change.
 */
using UnityEngine;

public class ItemBoxPrefabCreator : MonoBehaviour
{
    /// <summary>
    /// コンテントのオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _content;

    /// <summary>
    /// プレファブ
    /// </summary>
    [SerializeField]
    private GameObject _prefab;

    /// <summary>
    /// 値セット
    /// </summary>
    [SerializeField]
    private ItemPrefabDataSetter _dataSetter;

    /// <summary>
    /// アイテムバックハンドラ
    /// </summary>
    [SerializeField]
    private ItemBoxDataHandler _itemBox;

    /// <summary>
    /// ページをづあえてるクラス
    /// </summary>
    [SerializeField]
    private PageManager _pageManager;

    /// <summary>
    /// このゲームオブジェクトが表示されたとき呼ばれる
    /// </summary>
    private void OnEnable()
    {
        createItemPrefabs(_pageManager.Page);
    }

    /// <summary>
    /// プレファブ生成
    /// </summary>
    /// <param name="page">表示するページ</param>
    public void createItemPrefabs(int page)
    {
        ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
        string itemSaveName = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());
        int itemNum = ES2.Load<int>(itemSaveName + DataKey.TAG_ITEMBOX_NUM);
        // The count is the whole box size capped at 16, not what is left for this page, so page 2
        // of a 20-slot box still creates 16 objects, for indexes 16 to 31.
        itemNum = (itemNum >= 16) ? 16 : itemNum;
        for (int i = 0; i < itemNum; ++i)
        {
            GameObject prefab = Instantiate(_prefab, _content.transform);
            prefab.transform.position = Vector2.zero;
            prefab.transform.SetParent(_content.transform);
            // Page 1 covers box indexes 0 to 15, page 2 covers 16 to 31, and so on.
            int index = i + (page - 1) * 16;
            MaterialItemInfo info = getItemInfo(index);
            int durable = getItemDurable(index);
            // This runs before the check below, so empty slots also get a button state, with a
            // null info.
            _dataSetter.updateButtonState(prefab, info);
            // -999 is the marker getItemDurable returns when the box search finds nothing for the
            // index.
            if (!info || durable == -999)
            {
                continue;
            }
            // The on-page slot i is passed, not the box index.
            _dataSetter.setInfoToPrefabData(i, prefab, info, durable);
        }
    }

    /// <summary>
    /// アイテム情報返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private MaterialItemInfo getItemInfo(int index)
    {
        // Returns null at whichever step fails: no box entry, no item at that master index, or no
        // MaterialItemInfo on it.
        ItemSaveInfo itemInfo = _itemBox.searchBox(index);
        if (itemInfo == null)
        {
            return null;
        }
        GameObject item = AllDataAccessor.Instance.getAllItemList().searchItem(itemInfo.ItemIndex);
        if (!item)
        {
            return null;
        }
        MaterialItemInfo info = item.GetComponent<MaterialItemInfo>();
        if (!info)
        {
            return null;
        }
        return info;
    }

    /// <summary>
    /// アイテム耐久値返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private int getItemDurable(int index)
    {
        ItemSaveInfo itemInfo = _itemBox.searchBox(index);
        if (itemInfo == null)
        {
            return -999;
        }
        return itemInfo.Durable;
    }
}
