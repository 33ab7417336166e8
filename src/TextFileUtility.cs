/*
 * Loads a text asset from Resources and splits it into lines, then each line into fields at every
 * comma, returning one string array per line.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>テキストファイル読み取り</summary>
public static class TextFileUtility
{
    /// <summary>CSVファイルを文章の分けて読む</summary>
    /// <param name="fileName">読み取りたいファイ名</param>
    public static List<string[]> readCSVFile(string fileName)
    {
        //返すリスト
        List<string[]> returnList = new List<string[]>();

        //逐次読む
        TextAsset cvsAsset = Resources.Load(fileName) as TextAsset;
        // Resources.Load returns null for a missing asset, and reading text from null then throws.
        StringReader stringReader = new StringReader(cvsAsset.text);

        //データの最後まで読み込む
        while (stringReader.Peek() > -1)
        {
            //一行読む
            string line = stringReader.ReadLine();

            //リストに入れる
            returnList.Add(line.Split(','));
        }

        // An empty line yields a one-element array holding an empty string.
        return returnList;
    }
}
