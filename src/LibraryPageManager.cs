using UnityEngine;

/// <summary>
/// Page manager for the catalogue, whose pages span every item in the master list at 16 per page.
/// </summary>
public class LibraryPageManager : PageManager
{
    /// <summary>
    /// 図鑑アイテム動的生成クラス
    /// </summary>
    [SerializeField]
    private LibraryPrefabCreator _libraryPrefabCreator;

    /// <summary>
    /// デリートハンドラ
    /// </summary>
    [SerializeField]
    private DisableAllDelete _delete;

    /// <summary>
    /// 最大ページ数
    /// </summary>
    private int _maxPage;

    /// <summary>
    /// データ初期化処理
    /// </summary>
    protected override void initData()
    {
        int itemNum = AllDataAccessor.Instance.getAllItemList().getItemCount();
        // Rounds up, so 33 items give 3 pages. An empty list gives 0 pages.
        _maxPage = (int)Mathf.Ceil(itemNum / 16.0f);
    }

    /// <summary>
    /// 前ページボタン処理
    /// </summary>
    public override void clickPrevButton()
    {
        base.clickPrevButton();
        handlePrefabObjets();
    }

    /// <summary>
    /// 次ページ処理
    /// </summary>
    public override void clickNextButton()
    {
        base.clickNextButton();
        handlePrefabObjets();
    }

    /// <summary>
    /// 最大ページ返す
    /// </summary>
    /// <returns></returns>
    protected override int getMaxPage()
    {
        return _maxPage;
    }

    /// <summary>
    /// ページ更新にあわせて何度も使いそうな処理をまとめる
    /// </summary>
    private void handlePrefabObjets()
    {
        // Existing buttons are cleared first, so the new page does not append to the old one.
        _delete.allRemoveChildren();
        _libraryPrefabCreator.createItemPrefabs(Page);
    }
}
