using UnityEngine;

/// <summary>
/// Routes the sort button to the bag or the box, depending on the selected tab.
/// </summary>
public class ItemBoxSortHandler : MonoBehaviour
{
    /// <summary>
    /// アイテムボックスデータ管理クラス
    /// </summary>
    [SerializeField]
    private ItemBoxDataHandler _boxHandler;

    /// <summary>
    /// タブ名
    /// </summary>
    private string _tabName = "itemBag";

    /// <summary>
    /// タブ名セット
    /// </summary>
    /// <param name="name"></param>
    public void setTabName(string name)
    {
        _tabName = name;
    }

    /// <summary>
    /// 並び替えをする
    /// </summary>
    public void sort()
    {
        // A tab name that is neither "itemBag" nor "itemBox" makes sort do nothing.
        if (_tabName.Equals("itemBag"))
        {
            AllDataAccessor.Instance.getBagHandler().sort();
        }
        else if (_tabName.Equals("itemBox"))
        {
            _boxHandler.sort();
        }
    }
}
