/*
 * Builds the library's obtained flags, one per item in the full list, as the OR of the flags saved
 * for both modes, and saves them under a key that carries no mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitLibraryItemListHandler : MonoBehaviour
{
    /// <summary>
    /// 図鑑用アイテムリスト初期化する
    /// </summary>
    public void initLibraryList()
    {
        int itemNum = AllDataAccessor.Instance.getAllItemList().getItemCount();
        // Starts all false, so an item missing from both saves counts as not obtained.
        List<bool> unionList = new List<bool>();

        for (int i = 0; i < itemNum; i++)
        {
            unionList.Add(false);
        }
        ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
        string saveName = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, true);
        List<bool> gList = ES2.LoadList<bool>(saveName + DataKey.TAG_ITEM_GET);
        // Each saved list must be no longer than the item count, since unionList is indexed
        // directly.
        for (int i = 0; i < gList.Count; i++)
        {
            unionList[i] |= gList[i];
        }
        saveName = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, false);
        gList = ES2.LoadList<bool>(saveName + DataKey.TAG_ITEM_GET);
        for (int i = 0; i < gList.Count; i++)
        {
            unionList[i] |= gList[i];
        }
        ES2.Save(unionList, DataKey.DATAKEY_ITEM_INFO + DataKey.TAG_ITEM_GET_LIBRARY);
    }

}
