/*
 * At Start, reads the gallery CSV and writes each row's title and description into the
 * GalleryImageList asset, matched by row number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GalleryCSVLoader : MonoBehaviour
{
    /// <summary>
    /// ギャラリー画像へのリンク、ここからデータを取りギャラリーのデータを切り替える
    /// </summary>
    [SerializeField]
    private GalleryImageList _galleryImageList;

    // Use this for initialization
    void Start()
    {
        loadCSVData();
    }

    /// <summary>
    /// csvを読み込んでストラクトにデータを貯め、ギャラリーの情報を更新する
    /// </summary>
    private void loadCSVData()
    {
        List<string[]> tmpData = TextFileUtility.readCSVFile("CSV/galleryInfo");

        //0はインデックス用で要らない1~はすべてリソースフォルダの番号となる
        for (int i = 1; i < tmpData.Count; i++)
        {
            // Row 0 is a header. Row i updates the image whose Index equals i, using column 1 as
            // the title and column 2 as the description, so CSV row order must match the image
            // numbering.
            string[] row = tmpData[i];

            //indexはかえしたわけではなくただの情報なので無視 1~最後
            _galleryImageList.updateImageText(i,row[1],changeDescriptionData(row[2]));
        }
    }

    /// <summary>
    /// Turns each &amp; into a newline, so "a&amp;b" becomes "a\nb"; text without &amp; is returned
    /// unchanged.
    /// </summary>
    private string changeDescriptionData(string desc)
    {
        string retDesc = string.Empty;
        string[] descLines = desc.Split('&');
        for(int i = 0;i< descLines.Length;i++)
        {
            retDesc += descLines[i];
            if (i != descLines.Length - 1) retDesc += "\n";
        }
        return retDesc;
    }
}
