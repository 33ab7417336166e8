/*
 * Keeps the player's item box as a list of ItemSaveInfo entries. The list is loaded in Awake from
 * Easy Save under the current mode's item key and saved back after every change. Items are
 * identified by their position in AllItemList, which also supplies the important flag that blocks
 * removal and the ChangeItemInfo that adds a replacement when an item is removed. Capacity comes
 * from a separately saved box size, read on each isFull call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AllItemListは各オブジェクトが持つ情報で、ItemBoxで持つ情報の混同を減らしたい
/// AllItemListはリソースから各オブジェクトのプレハブを持ってきて特殊な情報を使用していく
/// ここでは削除処理や追加処理をする前にAllItemListで持っている情報を使うことがある
/// </summary>
public class ItemBoxDataHandler : MonoBehaviour
{
    private List<ItemSaveInfo> _itemList = new List<ItemSaveInfo>();

    private void Awake()
    {
        loadData();
    }

    /// <summary>
    /// 必要なデータをロードする
    /// </summary>
    private void loadData()
    {
        ModeGetter mode = AllDataAccessor.Instance.getMode();
        string key = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());
        // On first use, an empty list is saved, so later loads find the key.
        if (ES2.Exists(key + DataKey.TAG_ITEM_BOX))
        {
            _itemList = ES2.LoadList<ItemSaveInfo>(key + DataKey.TAG_ITEM_BOX);
        }
        else
        {
            //なければ作ってる
            ES2.Save<ItemSaveInfo>(_itemList, key + DataKey.TAG_ITEM_BOX);
        }
    }

    /// <summary>
    /// アイテムボックスの数を返す
    /// </summary>
    /// <returns></returns>
    public int getBoxCount()
    {
        return _itemList.Count;
    }

    /// <summary>
    /// 持っているフラグをとる
    /// </summary>
    /// <returns></returns>
    public bool isFull()
    {
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        string key = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());  //タイトルならそのまま、スロットならここにスロットの番号が入る
        int boxSize = ES2.Load<int>(key + DataKey.TAG_ITEMBOX_NUM);

        // A count equal to the size counts as full: with a size of 10 and 10 items, addItem does
        // nothing.
        return _itemList.Count >= boxSize;
    }

    /// <summary>
    /// アイテムボックスの内容を取る
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ItemSaveInfo searchBox(int index)
    {
        // Out-of-range positions return null instead of throwing.
        if (index >= _itemList.Count || index < 0) return null;
        return _itemList[index];
    }

    /// <summary>
    /// あるアイテムをいくつ持っているか
    /// </summary>
    /// <returns></returns>
    public int getItemNumInBox(int itemIndex)
    {
        int num = 0;
        for (int i = 0; i < getBoxCount(); i++)
        {
            if (_itemList[i].ItemIndex == itemIndex) num++;
        }
        return num;
    }

    /// <summary>
    /// アイテムを追加する
    /// </summary>
    /// <param name="itemIndex"></param>
    public void addItem(int itemIndex, int durable = 1)
    {
        // A full box drops the item without notice; this also applies to replacements added by
        // changeItem.
        if (isFull()) return;

        ItemSaveInfo itemSaveInfo = new ItemSaveInfo();
        itemSaveInfo.ItemIndex = itemIndex;
        itemSaveInfo.Durable = durable;

        _itemList.Add(itemSaveInfo);

        save();
    }

    /// <summary>
    /// アイテムを削除する
    /// </summary>
    public void removeItemByPlace(int itemIndex, int placeIndex, bool disImportant = false, bool change = true)
    {
        // placeIndex chooses the slot to remove, while itemIndex is used only for the important
        // check and the exchange, so the caller must pass the item that actually sits at
        // placeIndex.
        if (_itemList.Count <= 0) return;
        //削除できないアイテムの場合はスルー
        if (!disImportant)
        {
            if (isImportant(itemIndex)) return;
        }

        _itemList.RemoveAt(placeIndex);

        if (change) changeItem(itemIndex);  //交換フラグがtrueなら、交換する
        save();
    }

    /// <summary>
    /// アイテムを削除する
    /// </summary>
    public void removeItem(int itemIndex, int num = 1, bool disImportant = false, bool change = true, int placeIndex = -1)
    {
        if (_itemList.Count <= 0) return;
        //削除できないアイテムの場合はスルー
        if (!disImportant)
        {
            if (isImportant(itemIndex)) return;
        }

        // Each pass removes the first remaining match, and passes that find nothing do nothing.
        // For example, removing 2 of item 5 from [5,3,5] leaves [3] before any exchanges.
        for (int i = 0; i < num; i++)
        {
            for (int j = 0; j < _itemList.Count; j++)
            {
                if (_itemList[j].ItemIndex == itemIndex)
                {
                    _itemList.RemoveAt(j);
                    if (change) changeItem(itemIndex);  //交換フラグがtrueなら、交換する
                    break;
                }
            }
        }
        save();
    }

    private void save()
    {
        ModeGetter mode = AllDataAccessor.Instance.getMode();
        string key = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());
        // Writes the whole list, replacing whatever was saved under the key.
        ES2.Save<ItemSaveInfo>(_itemList, key + DataKey.TAG_ITEM_BOX);
    }

    public void sort()
    {
        // Sorts ascending by item index, so equal items end up next to each other; the result is
        // saved immediately.
        _itemList.Sort(
            (a, b) =>
            {
                //強制紐付け定
                return (a.ItemIndex - b.ItemIndex);
            });
        save();
    }

    /// <summary>
    /// 獲得物が重要アイテムかどうかのチェック
    /// </summary>
    private bool isImportant(int itemIndex)
    {
        AllItemList allItemList = AllDataAccessor.Instance.getAllItemList();
        // A missing list, prefab or component counts as not important, so such items can be
        // removed.
        if (allItemList == null) return false;

        GameObject obj = allItemList.searchItem(itemIndex);
        if (obj == null) return false;

        MaterialItemInfo item = obj.GetComponent<MaterialItemInfo>();
        if (item == null) return false;

        return item.Important;
    }

    //交換処理
    private void changeItem(int itemIndex)
    {
        AllItemList allItemList = AllDataAccessor.Instance.getAllItemList();
        if (allItemList == null) return;

        GameObject obj = allItemList.searchItem(itemIndex);
        if (obj == null) return;

        ChangeItemInfo item = obj.GetComponent<ChangeItemInfo>();
        if (item == null) return;

        // The replacement is found by name and added with durability 1 through addItem, so a full
        // box receives nothing.
        int changeItemIndex = allItemList.searchItemIndex(item.ChangeItem.Name);
        addItem(changeItemIndex, 1);
    }
}
