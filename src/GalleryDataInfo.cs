/*
 * Holds the title and description shown for one gallery image; GalleryImageList overwrites both
 * from the CSV at runtime and reads them for the large view.
 */
using UnityEngine;

/// <summary>
/// ギャラリー画像が持つ個別での説明
/// </summary>
public class GalleryDataInfo : MonoBehaviour
{
    [SerializeField]
    private string _titleText;
    [SerializeField]
    [Multiline]
    private string _descriptionText;

    public string TitleText
    {
        get { return _titleText; }
        set { _titleText = value; }
    }
    public string DescriptionText
    {
        get { return _descriptionText; }
        set { _descriptionText = value; }
    }
}
