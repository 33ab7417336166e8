/*
 * Holds a map item's range radius and its display scale, which defaults to half size on both axes.
 */
using UnityEngine;

/// <summary>
/// マップにあるアイテム
/// </summary>
public class OnMapItemInfo : MonoBehaviour
{
    [SerializeField]
    private float _radius;      //アイテムの範囲

    [SerializeField]
    private Vector2 _onMapScale = new Vector2(0.5f,0.5f);

    public float Radius
    {
        get { return _radius; }
    }
    public Vector2 OnMapScale
    {
        get { return _onMapScale; }
    }
}
