/*
 * In Start, puts the MeshRenderer on this same object into the named sorting layer and order; the
 * object must have that component.
 */
using UnityEngine;

public class MeshRenderSorting : MonoBehaviour
{
    /// <summary>
    /// レイヤーの名前
    /// </summary>
    [SerializeField]
    private string _sortLayerName;

    /// <summary>
    /// 並び順
    /// </summary>
    [SerializeField]
    private int _sortOrder;

    /// <summary>
    /// レイヤー調整
    /// </summary>
    private void Start()
    {
        //メッシュレイヤー変更
        MeshRenderer meshRanderer = 
            GetComponent<MeshRenderer>();
        meshRanderer.sortingLayerName = _sortLayerName;
        meshRanderer.sortingOrder = _sortOrder;
    }
}
