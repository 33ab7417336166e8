/*
 * Maps one gallery slot to a gallery number for the current page. When the slot is open, a click
 * shows an ad and opens the large view with this slot's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryButton : MonoBehaviour
{
    [SerializeField]
    private GalleryUpdator _galleryUpdator;
    [SerializeField]
    private int _baseIndex;

    private int _index; //ギャラリーナンバー
    private bool _open;   //開いてるかどうかを判定

    public int Index { get { return _index; } }
    public bool Open
    {
        get { return _open; }
        set { _open = value; }
    }

    private void Awake()
    {
        updateIndex( 1 );
    }

    public void updateIndex(int page)
    {
        // Numbers are 1-based: if NUM_GALLERY_VIEW is 9 and _baseIndex is 2, page 1 gives 3 and
        // page 2 gives 12.
        _index = 1 + _baseIndex + (page - 1) * ConstData.NUM_GALLERY_VIEW;
    }

    /// <summary>
    /// クリックされた時
    /// </summary>
    public void clickGallery()
    {
        if (!Open) return;

        UnityAdsManager.InstanceUnityAds.ShowAd(UnityAdsManager.AdType.insert, 25);

        _galleryUpdator.viewGallery(_index, GetComponent<Image>().sprite);
    }
}
