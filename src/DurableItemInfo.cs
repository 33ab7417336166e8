/*
 * Holds a durability ceiling and the spread for a random starting durability, both set in the
 * Inspector and exposed read-only.
 */
using UnityEngine;
/// <summary>
/// 耐久値の幅を持つ また初期耐久値もランダムで持つ道具につける
/// </summary>
public class DurableItemInfo : MonoBehaviour
{
    [SerializeField]
    private int _maxDurable;    //最大耐久値
    [SerializeField]
    private int _minDurable;    //初期耐久値の幅

    public int MaxDurable
    {
        get { return _maxDurable; }
    }
    public int MinDurable
    {
        get { return _minDurable; }
    }
}
