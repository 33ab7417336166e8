/*
 * When enabled, turns the fire object on if the current mode's item save marks the cooking fire as
 * lit; it never turns it off.
 */
using UnityEngine;

public class Bonfire : MonoBehaviour
{
    /// <summary>
    /// 焚火式GameObject
    /// </summary>
    [SerializeField]
    private GameObject _fire;

    /// <summary>
    /// このゲームオブジェクトが表示されたときに呼ばれる
    /// </summary>
    private void OnEnable()
    {
        ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
        string itemSave = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());
        bool onFire = ES2.Load<bool>(itemSave + DataKey.TAG_COOKING_FIRE);
        if(onFire)
        {
            _fire.SetActive(true);
        }
    }
}
