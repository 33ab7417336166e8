using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one page of catalogue buttons and hides items the player has not obtained.
/// </summary>
public class LibraryPrefabCreator : MonoBehaviour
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
    /// ページ管理
    /// </summary>
    [SerializeField]
    private PageManager _pageManager;

    /// <summary>
    /// ゲット済みリスト
    /// </summary>
    private List<bool> _getItemList;

    /// <summary>
    /// このオブジェクトが表示されたとき呼ばれる
    /// </summary>
    private void OnEnable()
    {
        // The obtained list is reloaded only when the panel is shown, so paging reuses that
        // snapshot.
        _getItemList = ES2.LoadList<bool>(DataKey.DATAKEY_ITEM_INFO + DataKey.TAG_ITEM_GET_LIBRARY);
        createItemPrefabs(_pageManager.Page);
    }

    /// <summary>
    /// プレファブ生成
    /// </summary>
    /// <param name="page">表示するページ</param>
    public void createItemPrefabs(int page)
    {
        // Indexes with no item in the master list are skipped, so the last page may have fewer
        // than 16 buttons.
        for (int i = 0; i < 16; ++i)
        {
            int indexNum = i + (page - 1) * 16;
            MaterialItemInfo info = getItemInfo(indexNum);
            if (!info)
            {
                continue;
            }
            GameObject prefab = Instantiate(_prefab, _content.transform);
            prefab.transform.position = Vector2.zero;
            prefab.transform.SetParent(_content.transform);
            // isNotGetItem returns true when the item is NOT obtained, so this branch shows the
            // question mark.
            if (isNotGetItem(indexNum, _getItemList))
            {
                // This requires the assigned setter to be a LibraryItemButtonDataSetter on the
                // same object.
                LibraryItemButtonDataSetter setter = _dataSetter.GetComponent<LibraryItemButtonDataSetter>();
                setter.setQuestionImage(prefab);
            }
            else
            {
                // The button is given its slot within the page, not the catalogue index.
                _dataSetter.setInfoToPrefabData(i, prefab, info);
            }
        }
    }

    /// <summary>
    /// アイテム情報返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private MaterialItemInfo getItemInfo(int index)
    {
        GameObject item = AllDataAccessor.Instance.getAllItemList().searchItem(index);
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
    /// アイテムをまだゲットしていないかどうか
    /// </summary>
    /// <param name="itemIndex"></param>
    /// <param name="getList"></param>
    /// <returns></returns>
    private bool isNotGetItem(int itemIndex, List<bool> getList)
    {
        // Flags missing beyond the end of the list count as not obtained.
        bool isGet = true;
        if (getList.Count > itemIndex)
        {
            if (!getList[itemIndex])
            {
                isGet = false;
            }
        }
        else
        {
            isGet = false;
        }
        return !isGet;
    }
}
