/*
 * Redraws the gallery slot grid from the saved open flags: each slot's GalleryButton number
 * selects a flag and a sprite, and viewGallery shows the large view for a clicked slot. Each slot
 * object must have children named GalleryButton and GalleryImage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ギャラリー更新処理を行う
/// </summary>
public class GalleryUpdator : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _galleriesList;
    [SerializeField]
    private GalleryImageList _galleryImageList;
    [SerializeField]
    private Image _viewButton;
    [SerializeField]
    private Text _viewTitle;
    [SerializeField]
    private Text _viewDesc;

    // Use this for initialization
    void Start()
    {
        updateGalleries();
    }

    /// <summary>
    /// ギャラリーのナンバーを変更する
    /// </summary>
    public void updateGalleriesNumber(int page)
    {
        for (int i = 0; i < _galleriesList.Count; i++)
        {
            // This only changes the numbers; updateGalleries must run afterwards to redraw the
            // slots.
            GalleryButton button = _galleriesList[i].transform.Find("GalleryButton").GetComponent<GalleryButton>();
            button.updateIndex(page);
        }
    }

    /// <summary>
    /// ギャラリー表示の更新
    /// </summary>
    public void updateGalleries()
    {
        //オープンしたかのリストを取る
        List<bool> galleryOpenList = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_GALLERY);

        for (int i = 0; i < _galleriesList.Count; i++)
        {
            GalleryButton galleryButton = _galleriesList[i].transform.Find("GalleryButton").GetComponent<GalleryButton>();
            Button button = _galleriesList[i].transform.Find("GalleryButton").GetComponent<Button>();
            GameObject galleryImage = _galleriesList[i].transform.Find("GalleryImage").gameObject;
            // Numbers are 1-based and flags 0-based, so button 5 reads flag 4; with only 4 flags,
            // button 5 is past the end, so its frame is hidden and the button is disabled.
            Image currentImage = galleryButton.GetComponent<Image>();

            //トータルサイズが超えてたら
            if (galleryOpenList.Count < galleryButton.Index)
            {
                galleryImage.SetActive(false);
                button.interactable = false;
                continue;
            }
            galleryImage.SetActive(true);

            //フレームのオープンが違ったら
            if (!galleryOpenList[galleryButton.Index - 1])
            {
                // A locked image clears its sprite and sets Open to false, so clickGallery ignores
                // it.
                currentImage.sprite = null;
                button.interactable = false;
                galleryButton.Open = false;
                continue;
            }

            //画像を表示
            currentImage.sprite = _galleryImageList.searchImage(galleryButton.Index);

            galleryButton.Open = true;
            button.interactable = true;
        }
    }

    /// <summary>
    /// ギャラリーを見れるように大きく表示する
    /// </summary>
    public void viewGallery(int index,Sprite image)
    {
        _viewTitle.text = _galleryImageList.searchTitle(index);
        _viewDesc.text = _galleryImageList.searchDescription(index);
        _viewButton.sprite = image;

        // Toggles the detail view through VisibleObject on this same object, after the texts and
        // sprite have been set.
        GetComponent<VisibleObject>().changeVisibleObject();
    }
}
