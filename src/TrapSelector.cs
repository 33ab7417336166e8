/*
 * Rolls trap catches in two stages: a percent roll against the small or big trap's success rate,
 * then a weighted pick from that trap's meat list. getMeat turns the picked index back into an
 * item. Kind 1 selects the small lists, and any other kind selects the big ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapSelector : MonoBehaviour
{
    [SerializeField] private float _smallSuccessPercent;
    [SerializeField] private float _bigSuccessPercent;
    [SerializeField] private List<StructCatchMeat> _smallMeatList;
    [SerializeField] private List<StructCatchMeat> _bigMeatList;

    [System.Serializable]
    public struct StructCatchMeat
    {
        [SerializeField] private MaterialItemInfo _meat;
        [SerializeField] private float _percent;

        public MaterialItemInfo Meat
        {
            get { return _meat; }
        }
        public float Percent
        {
            get { return _percent; }
        }
    }

    public MaterialItemInfo getMeat(int index,int kind)
    {
        List<StructCatchMeat> list = kind == 1 ? _smallMeatList : _bigMeatList;
        if(index >= list.Count || index < 0)
        {
            return null;
        }
        return list[index].Meat;
    }

    public int trapSuccess(int kind)
    {
        List<StructCatchMeat> list = kind == 1 ? _smallMeatList : _bigMeatList;
        float probability = kind == 1 ? _smallSuccessPercent : _bigSuccessPercent;
        float percent = Random.Range(0f, 100f);
        // A roll above the success percent fails, so a rate of 30 succeeds on rolls from 0 up to
        // 30.
        if(percent > probability)
        {
            // Any negative value means no catch. The caller checks for catchIndex >= 0.
            return -999;
        }

        float allTotal = 0f;
        for(int i=0; i< list.Count; i++)
        {
            allTotal += list[i].Percent;
        }
        // Example with weights 50, 30 and 20: the total is 100, and a draw of 65 misses the 0 to
        // 50 band, falls in 50 to 80 and returns 1. An empty list returns 0.
        float randValue = Random.Range(0f, allTotal);
        float total = 0f;
        for(int i=0; i< list.Count; i++)
        {
            float weight = list[i].Percent;
            if(total <= randValue && randValue <= (total + weight))
            {
                return i;
            }
            total += weight;
        }
        return 0;
    }
}
