/*
 * Trims duplicate important items from one mode's saved bag and box lists. It loads both lists,
 * counts each important item across them, and removes extras down to an allowed number. Box
 * entries are removed before bag entries, and the result is written back. The two lists are shared
 * state that is reloaded on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoubleImportantItemDeleteHandler : MonoBehaviour
{
  
    [SerializeField]
    private AllItemList _itemList;

    /// <summary>
    /// Working copies of the saved lists. loadBagData replaces them on each call.
    /// </summary>
    private List<ItemSaveInfo> _bagList = new List<ItemSaveInfo>();
    private List<ItemSaveInfo> _boxList = new List<ItemSaveInfo>();

    #region public

    public void deleteDoubleImportantItem(bool survival)
    {
        // Must run first, because countItemNum and deleteImportantItem read and change these
        // lists.
        loadBagData(survival);

        //全アイテム確認
        for (int i = 0; i < _itemList.getItemCount(); i++)
        {
            MaterialItemInfo itemInfo = _itemList.searchItem(i).GetComponent<MaterialItemInfo>();

            //重要なものでなければスルー
            if (!itemInfo.Important)
            {
                continue;
            }

            //カバンと箱の中の重要なものを全部数える
            int importantNum = countItemNum(i);
            //重要なもので残しておくべき数
            int savedNum = 1;   //空き瓶以外は1つ残して後は削除

            //空き瓶の名前を含むものは2つ残す
            string emptyBottleName = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.EMPTY_BOTTLE);
            // Any item whose name contains the localized empty-bottle text may keep 2 copies.
            // Every other important item keeps 1.
            if (itemInfo.Name.Contains(emptyBottleName))
            {
                savedNum = 2;
            }

            //重要なものが複数存在しない時はスルー
            if (importantNum <= savedNum)
            {
                // Example: 3 copies of a normal important item gives 3 > 1, so 2 are deleted. 2
                // empty bottles gives 2 <= 2, so they are skipped.
                continue;
            }

            //重要なものを削除
            deleteImportantItem(i,importantNum - savedNum);   
        }

        // Saving happens once, after every item has been trimmed in memory.
        saveBagData(survival);
    }

    /// <summary>
    /// A missing key leaves that list empty, so nothing from the previous call's mode is counted.
    /// </summary>
    private void loadBagData(bool survival)
    {
        ModeGetter getMode = AllDataAccessor.Instance.getMode();
        string itemKey = getMode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, survival);
        _boxList = new List<ItemSaveInfo>();
        _bagList = new List<ItemSaveInfo>();

        if (ES2.Exists(itemKey + DataKey.TAG_ITEM_BOX))
        {
            _boxList = ES2.LoadList<ItemSaveInfo>(itemKey + DataKey.TAG_ITEM_BOX);
        }

        if (ES2.Exists(itemKey + DataKey.TAG_ITEM_BAG))
        {
            _bagList = ES2.LoadList<ItemSaveInfo>(itemKey + DataKey.TAG_ITEM_BAG);
        }
    }

    private void saveBagData(bool survival)
    {
        ModeGetter getMode = AllDataAccessor.Instance.getMode();
        string itemKey = getMode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, survival);

        // A list is saved only when its key already exists, so no key is created here for a list
        // that was never saved.
        if (ES2.Exists(itemKey + DataKey.TAG_ITEM_BOX))
        {
            ES2.Save(_boxList, itemKey + DataKey.TAG_ITEM_BOX);
        }

        if (ES2.Exists(itemKey + DataKey.TAG_ITEM_BAG))
        {
            ES2.Save(_bagList, itemKey + DataKey.TAG_ITEM_BAG);
        }
    }
    #endregion

    #region private

    /// <summary>
    /// Counts copies of one item index across bag and box together. Each entry counts as one,
    /// whatever its durability.
    /// </summary>
    private int countItemNum(int index)
    {
        int itemNum = 0;
        for (int i = 0; i < _bagList.Count; i++)
        {
            if (_bagList[i].ItemIndex == index)
            {
                itemNum++;
            }
        }
        for (int i = 0; i < _boxList.Count; i++)
        {
            if (_boxList[i].ItemIndex == index)
            {
                itemNum++;
            }
        }

        return itemNum;
    }

    /// <summary>
    /// Removes up to num matching entries. It empties matches from the box first and moves on to
    /// the bag only if the box had too few. Example: 1 in the box, 2 in the bag, num 2 removes the
    /// box copy and then the first bag copy.
    /// </summary>
    private void deleteImportantItem(int index,int num)
    {
        int deleteNum = 0;
        //箱の中を確認
        for (int i = 0; i < _boxList.Count; i++)
        {
            if (_boxList[i].ItemIndex == index)
            {
                _boxList.RemoveAt(i);
                // Stepping back after RemoveAt keeps the loop on the entry that shifted into the
                // removed slot, so no match is skipped.
                i--;
                deleteNum++;
            }
            //規定数に達したら終了
            if (deleteNum >= num)
            {
                return;
            }
        }

        //箱ですでに規定数を削除していればスルー
        //カバンの中を確認
        for (int i = 0; i < _bagList.Count; i++)
        {
            if (_bagList[i].ItemIndex == index)
            {
                _bagList.RemoveAt(i);
                i--;
                deleteNum++;
            }
            //規定数に達したら終了
            if (deleteNum >= num)
            {
                return;
            }
        }
    }
    #endregion

}
