/*
 * Decides the outcome of one cast. fishing returns the screw code 99 for rods whose name contains
 * the marker text. It returns -999 when the catch roll fails, and otherwise returns an index
 * picked from the fish list by weight. getFish turns that result back into an item.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishingSelector : MonoBehaviour {
    /// <summary>釣りができるかの確率</summary>
    [SerializeField]
    float _fishingPercent;

    /// <summary>釣る魚のリスト</summary>
    [SerializeField]
    List<StructCatchFish> _fishList;

    /// <summary>ネジ</summary>
    [SerializeField]
    MaterialItemInfo _screw;

    public static int SCREW_NUMBER = 99;

    /// <summary>取得</summary>
    public MaterialItemInfo Screw {
        get { return _screw; }
    }

    /// <summary>雑魚魚と魚ビュー用魚情報取得</summary>
    public MaterialItemInfo getFish(int index) {
        // Out-of-range indexes, including -999, return null.
        if (index == SCREW_NUMBER) return _screw;
        if (index >= _fishList.Count || index < 0) {
            return null;
        }
        return _fishList[index].Fish;
    }

    /// <summary>魚を取る</summary>
    /// <returns>釣った魚の情報</returns>
    public int fishing(MaterialItemInfo info) {
        //ネジを必ず引き当てる
        if (info.Name.Contains("伝説")) {
            return SCREW_NUMBER;
        }

        // The roll is out of 100, so _fishingPercent is a percentage: with 30, a roll of 45
        // catches nothing.
        float num = Random.Range(0f, 100f);
        Debug.Log("RandomFishing:" + num);
        //魚が釣れないかどうかのチェック
        if (num > _fishingPercent) {
            return -999;
        }

        //釣れる魚のランダムを確率から導く
        float maxNum = 0;
        for (int i = 0; i < _fishList.Count; i++) {
            maxNum += _fishList[i].Percent;
        }
        // The weights need not add up to 100. For example, with weights 50, 30 and 20 and a roll
        // of 65, index 0 covers 0 to 50, so the roll passes to index 1, which covers 50 to 80.
        // Both ends are inclusive, so a roll of exactly 50 picks index 0.
        float rPer = Random.Range(0, maxNum);

        float total = 0;
        for (int i = 0; i < _fishList.Count; i++) {
            float percent = _fishList[i].Percent;

            if (total <= rPer && rPer <= total + percent) {
                Debug.Log("RandomFish:" + i);
                return i;
            }
            total += percent;
        }

        //ありえないけどとにかく最初の魚は与える
        return 0;
    }

    [System.Serializable]
    public struct StructCatchFish {
        /// <summary>つれる魚の情報</summary>
        [SerializeField]
        MaterialItemInfo _fish;
        /// <summary>つれる確率</summary>
        [SerializeField]
        float _percent;


        public MaterialItemInfo Fish {
            get { return _fish; }
        }
        public float Percent {
            get { return _percent; }
        }
    }
}
