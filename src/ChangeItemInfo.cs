/*
 * Marks an item prefab with the item that ItemBoxDataHandler adds back when this one is removed.
 */
using UnityEngine;
/// <summary>
/// 削除時に交換されるアイテムを持つ道具につける
/// </summary>
public class ChangeItemInfo : MonoBehaviour
{
    [SerializeField]
    private MaterialItemInfo _changeItem;

    public MaterialItemInfo ChangeItem
    {
        get { return _changeItem; }
    }
}
