/*
 * When the item detail view is enabled, it enables the delete button for ordinary items and
 * disables it, at half opacity, for important ones. An empty keeper counts as deletable. The
 * button needs a CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDeleteUpdator : MonoBehaviour {

    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    [SerializeField]
    private Button _deleteButton;

    #region use unity Monobehaviour function
    void OnEnable()
    {
        MaterialItemInfo info = _infoKeeper.ItemInfo;

        //重要なモノの場合は削除ボタンが使えなくなる
        if (info == null || !info.Important)
        {
            _deleteButton.interactable = true;
            _deleteButton.GetComponent<CanvasGroup>().alpha = 1;
        }
        else
        {
            _deleteButton.interactable = false;
            _deleteButton.GetComponent<CanvasGroup>().alpha = 0.5f;
        }
    }
    #endregion
}
