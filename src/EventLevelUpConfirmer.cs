/*
 * Works out level-up costs and spends them. Every public method picks the material list by level:
 * level 1 uses the first list and any other value uses the second. Stock is always the bag count
 * plus the item box count, and spending takes from the bag first, then the box.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// イベント実行時のレベルアップ判定を行うクラス
/// </summary>
public class EventLevelUpConfirmer : MonoBehaviour {
    /// <summary>レベル1のイベントで使うマテリアル</summary>
    [SerializeField]
    List<StructEventLevelUpMaterial> _level1Materials;
    /// <summary>レベル2のイベントで使うマテリアル</summary>
    [SerializeField]
    List<StructEventLevelUpMaterial> _level2Materials;

    /// <summary>アイテムボックス</summary>
    [SerializeField]
    ItemBoxDataHandler _itemBox;

    /// <summary>
    /// レベルアップが可能か判定する
    /// </summary>
    public bool isLevelUp(int bedLevel) {
        // Any level other than 1, including 0 or 3, uses the level-2 list. An empty list returns
        // true.
        List<StructEventLevelUpMaterial> useMaterial = (bedLevel == 1) ? _level1Materials : _level2Materials;
        for (int i = 0; i < useMaterial.Count; i++) {
            if (!isEnoughMaterial(useMaterial, i)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// レベルアップに必要なアイテムを取得
    /// </summary>
    /// <param name="bedLevel">レベルアップに必要</param>
    public List<EventSelectMaterialUpdator.StructSelectMaterial> getMaterialNames(int bedLevel) {
        List<StructEventLevelUpMaterial> useMaterial = (bedLevel == 1) ? _level1Materials : _level2Materials;
        List<EventSelectMaterialUpdator.StructSelectMaterial> list = new List<EventSelectMaterialUpdator.StructSelectMaterial>();
        for (int i = 0; i < useMaterial.Count; i++) {
            EventSelectMaterialUpdator.StructSelectMaterial selectMaterial;
            selectMaterial = new EventSelectMaterialUpdator.StructSelectMaterial();
            string name = useMaterial[i].Material.Name;
            int num = useMaterial[i].Num;
            string joinName = name;
            // A count of 0 or less shows the bare name; otherwise the count is appended, as in
            // "name×2".
            if (num > 0) joinName = joinName + "×" + num;
            selectMaterial.MaterialName = joinName;
            selectMaterial.Enough = isEnoughMaterial(useMaterial, i);
            list.Add(selectMaterial);
        }
        return list;
    }

    /// <summary>足りてるかの判定</summary>
    bool isEnoughMaterial(List<StructEventLevelUpMaterial> list, int index) {
        string name = list[index].Material.Name;
        int materialIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(name);
        int numInBag = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(materialIndex);
        int numInBox = _itemBox.getItemNumInBox(materialIndex);
        // For example, 1 in the bag plus 2 in the box meets a cost of 3, but not a cost of 4.
        if (numInBag + numInBox < list[index].Num) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 素材を使用する
    /// </summary>
    public void useItem(int level) {
        List<StructEventLevelUpMaterial> useMaterial = (level == 1) ? _level1Materials : _level2Materials;
        for (int i = 0; i < useMaterial.Count; i++) {
            string name = useMaterial[i].Material.Name;
            int materialIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(name);
            int numInBag = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(materialIndex);
            //バッグで足りている場合
            if (numInBag >= useMaterial[i].Num) {
                AllDataAccessor.Instance.getBagHandler().removeItem(materialIndex, useMaterial[i].Num);
            }
            //足りてない場合
            else {
                AllDataAccessor.Instance.getBagHandler().removeItem(materialIndex, numInBag);
                int useBox = useMaterial[i].Num - numInBag;
                _itemBox.removeItem(materialIndex, useBox);
            }
        }
    }

    /// <summary>
    /// The struct is serializable so the material and count can be set in the Inspector, and it
    /// exposes them read-only.
    /// </summary>
    [System.Serializable]
    public struct StructEventLevelUpMaterial {
        [SerializeField]
        MaterialItemInfo _material;
        [SerializeField]
        int _num;

        public MaterialItemInfo Material {
            get { return _material; }
        }
        public int Num {
            get { return _num; }
        }
    }
}
