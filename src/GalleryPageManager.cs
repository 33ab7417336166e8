/*
 * Extends PageManager for the gallery: the page count comes from the total image count, and each
 * page change renumbers and redraws the gallery buttons.
 */
using UnityEngine;
/// <summary>
/// ギャラリーページを管理する
/// 一覧の横に着くやつ
/// 
/// 1.最初はフランケンで1スタート
/// 2.9つにつき1枚
/// </summary>
public class GalleryPageManager : PageManager
{
    [SerializeField]
    private GalleryImageList _galleryImageList;
    [SerializeField]
    private GalleryUpdator _galleryUpdator;

    private int _maxPage;

    private void Awake()
    {
        // Rounds up so a partial page still counts; with 20 images and 9 per page, this gives 3
        // pages.
        _maxPage = Mathf.CeilToInt(_galleryImageList.getSpriteCount() / (float)ConstData.NUM_GALLERY_VIEW);
    }

    protected override int getMaxPage()
    {
        return _maxPage;
    }

    public override void clickPrevButton()
    {
        base.clickPrevButton();
        handlePrefabObjets();
    }

    public override void clickNextButton()
    {
        base.clickNextButton();
        handlePrefabObjets();
    }

    /// <summary>
    /// ギャラリーのボタンを更新する
    /// </summary>
    private void handlePrefabObjets()
    {
        // Renumbering has to come first, because updateGalleries reads each button's new Index.
        _galleryUpdator.updateGalleriesNumber(Page);
        _galleryUpdator.updateGalleries();
    }
}
