/*
 * Holds a serialized list of item prefabs as an asset and answers lookups either by position or by
 * the Name on each prefab's MaterialItemInfo. The position in this list is the item index that
 * other code stores and passes back in.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllItemList : ScriptableObject
{
    [SerializeField]
    private List<GameObject> _itemPrefabList;

    /// <summary>
    /// アイテムのプレハブの数を返す
    /// </summary>
    /// <returns></returns>
    public int getItemCount()
    {
        return _itemPrefabList.Count;
    }

    /// <summary>
    /// 指定したアイテムのプレハブを返す インデックスが間違っているならnullを返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GameObject searchItem(int index)
    {
        // Indices outside 0 to Count-1 return null instead of throwing; for a list of 3, both 3
        // and -1 return null.
        if (_itemPrefabList.Count <= index || index < 0) return null;
        return _itemPrefabList[index];
    }

    /// <summary>
    /// 指定したアイテムのプレハブを返す 名前が間違っているなら nullを返す
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject searchItem(string name)
    {
        for (int i = 0; i < _itemPrefabList.Count; i++)
        {
            MaterialItemInfo item = _itemPrefabList[i].GetComponent<MaterialItemInfo>();
            // The first match in list order wins, so if two prefabs share a name, the later one is
            // never returned.
            if (name.Equals(item.Name))
            {
                return _itemPrefabList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 名前を元にしてindexを返す
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public int searchItemIndex(string name)
    {
        for (int i = 0; i < _itemPrefabList.Count; i++)
        {
            MaterialItemInfo item = _itemPrefabList[i].GetComponent<MaterialItemInfo>();
            if (name.Equals(item.Name)) return i;
        }
        // -999 marks an unknown name; it is outside any valid position, so passing it to
        // searchItem(int) returns null.
        return -999;
    }
}
