/*
 * Fills a fixed set of Text slots with the materials a selection needs, one per slot, coloring
 * each by whether the player holds enough; slots past the end of the list are blanked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventSelectMaterialUpdator : MonoBehaviour
{
    //テキストをどんだけ使わせるか
    [SerializeField]
    private List<Text> _textList;
    [SerializeField]
    private Color _defaultColor;
    [SerializeField]
    private Color _notEnoughColor;

    /// <summary>
    /// マテリアルの数だけ名前変更処理
    /// </summary>
    /// <param name="materialList"></param>
    public void updateMaterialName(List<StructSelectMaterial> materialList)
    {
        //額縁の処理
        for(int i = 0;i< _textList.Count;i++)
        {
            Debug.Log("MaterialNames:" + _textList.Count);
            // Every slot is visited, so leftovers from a longer earlier list are cleared, and
            // entries beyond the slot count are never shown. With 3 slots and 2 materials, slot 2
            // gets an empty string.
            if (materialList.Count <= i )
            {
                _textList[i].text = string.Empty;
            }
            else
            {
                _textList[i].text = "・" + materialList[i].MaterialName;
                Debug.Log("MaterialNames:"+ materialList[i].MaterialName);

                if (materialList[i].Enough)
                {
                    _textList[i].color = _defaultColor;
                }
                else
                {
                    _textList[i].color = _notEnoughColor;
                }
            }
        }
    }

    /// <summary>
    /// 選択肢決定時に出す文
    /// </summary>
    public struct StructSelectMaterial
    {
        /// <summary>
        /// A plain value pairing a material's name with whether enough of it is held; because it is
        /// a struct, each list entry is an independent copy.
        /// </summary>
        private string _materialName;
        private bool _enough;

        public string MaterialName
        {
            get { return _materialName; }
            set { _materialName = value; }
        }
        public bool Enough
        {
            get { return _enough; }
            set { _enough = value; }
        }
    } 
}
