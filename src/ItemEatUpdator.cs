/*
 * When the detail view is enabled, the eat button is usable only if the shown item has a
 * HealItemInfo. Otherwise it is dimmed to half opacity. The keeper must hold an item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEatUpdator : MonoBehaviour {

    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    [SerializeField]
    private Button _eatButton;

    #region use unity Monobehaviour function
    void OnEnable()
    {
        // ItemInfo must not be null here, because GetComponent is called on it directly.
        HealItemInfo info = _infoKeeper.ItemInfo.GetComponent<HealItemInfo>();

        //食べれるモノがある場合食べるボタンが使える
        if (info == null)
        {
            _eatButton.interactable = false;
            _eatButton.GetComponent<CanvasGroup>().alpha = 0.5f;
        }
        else
        {
            _eatButton.interactable = true;
            _eatButton.GetComponent<CanvasGroup>().alpha = 1f;
        }
    }
    #endregion
}
