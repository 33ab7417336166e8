/*
 * Destroys every child of the assigned _history object whenever this component is disabled;
 * allRemoveChildren can also be called directly.
 */
using UnityEngine;

public class DisableAllDelete : MonoBehaviour
{
    /// <summary>削除オブジェクト郡</summary>
    [SerializeField]
    private GameObject _history = null;

    private void OnDisable()
    {
        allRemoveChildren();
    }

    /// <summary>全ての子供を削除する</summary>
    public void allRemoveChildren()
    {
        foreach (Transform temp in _history.transform)
        {
            Destroy(temp.gameObject);
        }
    }
}
