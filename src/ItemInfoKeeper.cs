/*
 * Shared state for the item detail window. ItemInfoViewButton fills in the item, its durability
 * and its bag position before opening the window, and the window's components read them in
 * OnEnable.
 */
using UnityEngine;

public class ItemInfoKeeper : MonoBehaviour {

    [SerializeField]
    private MaterialItemInfo _itemInfo;

    [SerializeField]
    private int _durable;

    /// <summary>
    /// バッグの中での番号
    /// </summary>
    [SerializeField]
    private int _itemIndex;

    public MaterialItemInfo ItemInfo
    {
        get
        {
            return _itemInfo;
        }

        set
        {
            _itemInfo = value;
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
    #region use unity monobehaviour function

    /// <summary>
    /// Disabling clears the state back to null, durability 1 and position 0. A new click must set
    /// it again before the window's components read it.
    /// </summary>
    void OnDisable()
    {
        _itemInfo = null;
        _durable = 1;
        _itemIndex = 0;
    }

    #endregion
}
