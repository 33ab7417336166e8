/*
 * Chooses which animal appears, if any, with two random rolls: one against _successPer out of 100,
 * then a weighted pick over the inspector list using each entry's Percent. The returned index is
 * what getSprite and getAnimalName take. Both return null for any index outside the list,
 * including the -999 failure value.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalSelector : MonoBehaviour
{

    /// <summary>
    /// 動物の成功確率
    /// </summary>
    [SerializeField]
    private float _successPer = 80.0f;

    /// <summary>
    /// 確立リスト
    /// </summary>
    [SerializeField]
    private List<StructAnimalAppear> _animalList = new List<StructAnimalAppear>();

    /// <summary>
    /// 動物構造体
    /// </summary>
    [System.Serializable]
    public struct StructAnimalAppear
    {
        /// <summary>
        /// 動物画像
        /// </summary>
        [SerializeField]
        private Sprite _animal;

        /// <summary>
        /// 動物の名前
        /// </summary>
        [SerializeField]
        private string _animalName;

        /// <summary>
        /// 出現確率
        /// </summary>
        [SerializeField]
        private float _percent;

        /// <summary>
        /// 動物画像プロパティ
        /// </summary>
        public Sprite Animal
        {
            get
            {
                return _animal;
            }
        }

        /// <summary>
        /// 動物の名前プロパティ
        /// </summary>
        public string AnimalName
        {
            get
            {
                return _animalName;
            }
        }

        /// <summary>
        /// 出現確率プロパティ
        /// </summary>
        public float Percent
        {
            get
            {
                return _percent;
            }
        }
    }

    /// <summary>
    /// 選択する
    /// </summary>
    /// <returns></returns>
    public int selectAnimal()
    {
        // Random.Range with floats includes both ends. With _successPer 80, a roll of 80.5 returns
        // -999, so about 80 percent of calls go on to pick an animal.
        float successVal = Random.Range(0.0f, 100.0f);
        if (successVal > _successPer)
        {
            return -999;
        }
        // The weights need not total 100, because the pick is scaled by their sum. With weights
        // 50, 30 and 20, the sum is 100, and a range of 65 skips entry 0 (0 to 50), falls in entry
        // 1 (50 to 80) and returns 1.
        float sum = 0.0f;
        for (int i = 0; i < _animalList.Count; ++i)
        {
            sum += _animalList[i].Percent;
        }
        float range = Random.Range(0.0f, sum);
        float percent = 0.0f;
        for (int i = 0; i < _animalList.Count; ++i)
        {
            float tmpPercent = _animalList[i].Percent;
            // Both bounds are inclusive, so a range exactly on a boundary goes to the earlier
            // entry.
            if (percent <= range && range <= percent + tmpPercent)
            {
                return i;
            }
            percent += tmpPercent;
        }
        // Reached when no interval matched, as with an empty list, and the getters then return
        // null for index 0.
        return 0;
    }

    /// <summary>
    /// 動物画像返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite getSprite(int index)
    {
        if (index < 0 || index >= _animalList.Count)
        {
            return null;
        }
        return _animalList[index].Animal;
    }

    /// <summary>
    /// 動物の名前を返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string getAnimalName(int index)
    {
        if (index < 0 || index >= _animalList.Count)
        {
            return null;
        }
        return _animalList[index].AnimalName;
    }
}
