/*
 * An asset that groups gallery images by scene, giving each image a number, a sprite and a
 * GalleryDataInfo. Lookups by number scan the scene groups in order and return the first match, so
 * numbers need to be unique across groups. getIndexList decides which numbers a scene shows,
 * treating title scenes specially based on saved ending flags. updateImageText lets the CSV loader
 * replace the text on the matching GalleryDataInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拡張スクリプタブルオブジェクトで作る
///ギャラリーに貼られているすべての画像を持つ
/// </summary>
public class GalleryImageList : ScriptableObject
{
    [SerializeField]
    private List<StructGalleryList> _galleryInfoList;

    /// <summary>
    /// CSVを読み込んで情報を更新する
    /// </summary>
    public void updateImageText(int index,string title,string desc)
    {
        // Stops at the first match; a number with no image is ignored without any effect.
        for (int i = 0;i< _galleryInfoList.Count;i++)
        {
            List<StructGalleryImageInfo> list = _galleryInfoList[i].ImageList;
            for (int j = 0;j<list.Count;j++)
            {
                if (index == list[j].Index)
                {
                    // This works even though list[j] returns a copy of the struct, because the
                    // change goes to the referenced GalleryDataInfo component.
                    list[j].updateImageText(title, desc);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 画像数を取る
    /// </summary>
    /// <returns></returns>
    public int getSpriteCount()
    {
        // Sums the images in every scene group; GalleryPageManager uses this total to compute its
        // page count.
        int count = 0;
        for(int i = 0;i<_galleryInfoList.Count;i++)
        {
            count += _galleryInfoList[i].ImageList.Count;
        }
        return count;
    }

    /// <summary>
    /// indexを元にして探して画像を返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite searchImage(int index)
    {
        for(int i = 0;i<_galleryInfoList.Count;i++)
        {
            List<StructGalleryImageInfo> list = _galleryInfoList[i].ImageList;
            for (int j = 0;j<list.Count;j++)
            {
                if(index == list[j].Index)
                {
                    return list[j].Image;
                }
            }
        }
        // Returns null when no image has this number.
        return null;
    }

    /// <summary>
    /// タイトルを返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string searchTitle(int index)
    {
        for (int i = 0; i < _galleryInfoList.Count; i++)
        {
            List<StructGalleryImageInfo> list = _galleryInfoList[i].ImageList;
            for (int j = 0; j < list.Count; j++)
            {
                if (index == list[j].Index)
                {
                    return list[j].DataInfo.TitleText;
                }
            }
        }
        // An unknown number gives string.Empty rather than null, both here and in
        // searchDescription.
        return string.Empty;
    }

    /// <summary>
    /// 説明を返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string searchDescription(int index)
    {
        for (int i = 0; i < _galleryInfoList.Count; i++)
        {
            List<StructGalleryImageInfo> list = _galleryInfoList[i].ImageList;
            for (int j = 0; j < list.Count; j++)
            {
                if (index == list[j].Index)
                {
                    return list[j].DataInfo.DescriptionText;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// sceneの中にあるギャラリーのインデックスリストを返す
    /// </summary>
    /// <param name="scene"></param>
    /// <returns></returns>
    public List<int> getIndexList(string scene)
    {
        List<int> ret = new List<int>();

        // Any scene whose name contains Title shows the Clear group, but only once the robot or
        // boat ending flag is saved as true; if neither is, the list stays empty.
        if(scene.Contains("Title"))
        {
            bool robot = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENDING);
            bool boat = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BOAT_ENDING);

            //どっちも終わってないなら何もせずに終了
            if (!robot && !boat) return ret;

            //どちらかが終わっていたら
            scene = "Clear";
        }

        // Only the first group whose SceneName exactly equals scene is used; a scene with no
        // matching group returns an empty list.
        for(int i = 0;i<_galleryInfoList.Count;i++)
        {
            if (!scene.Equals(_galleryInfoList[i].SceneName)) continue;

            List<StructGalleryImageInfo> list = _galleryInfoList[i].ImageList;
            for(int j = 0;j<list.Count;j++)
            {
                ret.Add(list[j].Index);
            }
            break;
        }
        return ret;
    }

    /// <summary>
    /// ギャラリーのリストを作る
    /// </summary>
    [System.Serializable]
    public struct StructGalleryList
    {
        /// <summary>
        /// SceneName is compared exactly with the scene passed to getIndexList.
        /// </summary>
        [SerializeField]
        private string _sceneName;  //シーン名でどこにあるか記録する
        [SerializeField]
        private List<StructGalleryImageInfo> _imageList;  //スプライトにナンバーを使用して、何か来たら呼ぶ

        public string SceneName { get { return _sceneName; } }
        public List<StructGalleryImageInfo> ImageList { get { return _imageList; } }
    }

    /// <summary>
    /// 画像と画像情報をまとめて管理する
    /// </summary>
    [System.Serializable]
    public struct StructGalleryImageInfo
    {
        /// <summary>
        /// _index is the gallery number used by every lookup; GalleryUpdator reads the open flag at
        /// position _index minus one.
        /// </summary>
        [SerializeField]
        private Sprite _image;  //スプライトにナンバーを使用して、何か来たら呼ぶ
        [SerializeField]
        private int _index;
        [SerializeField]
        private GalleryDataInfo _dataInfo;

        public Sprite Image { get { return _image; } }
        public int Index { get { return _index; } }
        public GalleryDataInfo DataInfo { get { return _dataInfo; } }

        public void updateImageText(string title,string desc)
        {
            _dataInfo.TitleText = title;
            _dataInfo.DescriptionText = desc;
        }
    }
}
