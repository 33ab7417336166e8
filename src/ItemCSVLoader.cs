/*
 * At Start, reads the item CSV and overwrites the name and description on each item prefab's
 * MaterialItemInfo, matching rows to positions in AllItemList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemCSVLoader : MonoBehaviour
{
    void Start()
    {
        loadCSVData();
    }

    /// <summary>
    /// csvを読み込んでストラクトにデータを貯め、アイテムを更新する
    /// </summary>
    private void loadCSVData()
    {
        //  Resources下のCSV/csvを読み込み
        List<string[]> tmpData = TextFileUtility.readCSVFile("CSV/itemInfo");

        for (int i = 1; i < tmpData.Count; i++)
        {
            // Row i fills the item at position i-1 because row 0 is a header, so row 1 updates the
            // prefab at position 0; rows with no prefab or component are skipped.
            string[] row = tmpData[i];

            //アイテムを持ってくる 0はインデックス用
            GameObject obj = AllDataAccessor.Instance.getAllItemList().searchItem(i - 1);
            if (obj == null) continue;

            //アイテムの情報を持ってくる
            MaterialItemInfo item = obj.GetComponent<MaterialItemInfo>();
            if (item == null) continue;

            // Because the prefab's own component is changed, later name lookups through
            // AllItemList, including searchItemIndex, see the CSV names.
            item.setItemData(row[0], changeDescriptionData(row[1]));
        }
    }

    /// <summary>
    /// descから&をenterに変換する
    /// </summary>
    /// <param name="desc"></param>
    /// <returns></returns>
    private string changeDescriptionData(string desc)
    {
        // Turns each & into a newline, in the same way as GalleryCSVLoader.
        string retDesc = string.Empty;
        string[] descLines = desc.Split('&');
        for (int i = 0; i < descLines.Length; i++)
        {
            retDesc += descLines[i];
            if (i != descLines.Length - 1) retDesc += "\n";
        }
        return retDesc;
    }
}
