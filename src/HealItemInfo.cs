/*
 * Holds a heal amount set in the Inspector, read through HealValue.
 */
using UnityEngine;

public class HealItemInfo : MonoBehaviour
{
    [SerializeField]
    private float _healValue;

    public float HealValue
    {
        get { return _healValue; }
    }
}
