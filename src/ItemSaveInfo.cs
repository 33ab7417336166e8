/*
 * One bag or box entry: an index into the full item list and a durability. ES2 saves lists of
 * these under mode-specific keys, and the bag handler removes an entry when its durability drops
 * to 0 or below.
 */
using UnityEngine;

public class ItemSaveInfo{

    /// <summary>
    /// アイテム番号
    /// </summary>
    private int _itemIndex;

    /// <summary>
    /// アイテムの耐久度
    /// </summary>
    private int _durable;

    #region plopert
    public int ItemIndex
    {
        get
        {
            return _itemIndex;
        }

        set
        {
            _itemIndex = value;
        }
    }

    public int Durable
    {
        get
        {
            return _durable;
        }

        set
        {
            _durable = value;
        }
    }
    #endregion
}
