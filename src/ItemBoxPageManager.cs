/*
 * Pages the item box at sixteen items per page. The page count comes from the box size saved for
 * the current mode, read once in Awake. Each press of the previous or next button clears the shown
 * item objects through the delete handler and rebuilds them for the new Page, which comes from the
 * PageManager base. viewPageData shows or hides the page controls and the level-up button
 * together.
 */
using UnityEngine;

public class ItemBoxPageManager : PageManager
{
    /// <summary>
    /// ページ部分のオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _pageObj;

    /// <summary>
    /// デリートハンドラ
    /// </summary>
    [SerializeField]
    private DisableAllDelete _disable;

    /// <summary>
    /// アイテム表示オブジェクト動的に生成するやつ
    /// </summary>
    [SerializeField]
    private ItemBoxPrefabCreator _prefabCreator;

    /// <summary>
    /// レベルアップボタン
    /// </summary>
    [SerializeField]
    private GameObject _levelUpButton;

    /// <summary>
    /// 最大ページ
    /// </summary>
    private int _maxPage;

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Awake()
    {
        initData();
    }

    /// <summary>
    /// データ初期化
    /// </summary>
    protected override void initData()
    {
        ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
        string itemSaveName = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());
        int itemNum = ES2.Load<int>(itemSaveName + DataKey.TAG_ITEMBOX_NUM);
        // This is ceiling division by 16: 16 items give 1 page and 17 give 2. A size of 0 also
        // gives 1 page, because -1 / 16 truncates to 0.
        _maxPage = (itemNum - 1) / 16 + 1;
    }

    /// <summary>
    /// ほかのデータ見れるかどうかのビューデータ
    /// </summary>
    /// <param name="view"></param>
    public void viewPageData(bool view)
    {
        if (view)
        {
            _pageObj.SetActive(true);
            _levelUpButton.SetActive(true);
        }
        else
        {
            _pageObj.SetActive(false);
            _levelUpButton.SetActive(false);
        }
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
    /// 前ページボタン押した
    /// </summary>
    public override void clickPrevButton()
    {
        // The rebuild runs after the base handler, so it reads the Page that handler leaves.
        base.clickPrevButton();
        handlePrefabObjets();
    }

    /// <summary>
    /// 次ページボタン押した
    /// </summary>
    public override void clickNextButton()
    {
        base.clickNextButton();
        handlePrefabObjets();
    }

    /// <summary>
    /// ページ更新にあわせて何度も使いそうな処理をまとめる
    /// </summary>
    private void handlePrefabObjets()
    {
        // Removal comes before creation, so old and new objects don't build up together under the
        // content.
        _disable.allRemoveChildren();
        _prefabCreator.createItemPrefabs(Page);
    }
}
