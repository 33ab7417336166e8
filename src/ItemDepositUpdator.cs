/*
 * Each time this is enabled, it lets the deposit button be pressed only while the item box has
 * room, and the state is not checked again until the next enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDepositUpdator : MonoBehaviour
{
    /// <summary>
    /// アイテム情報を保持しているオブジェクト
    /// </summary>
    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    /// <summary>
    /// 預けるボタン
    /// </summary>
    [SerializeField]
    private Button _depositButton;

    /// <summary>
    /// アイテムボックス
    /// </summary>
    [SerializeField]
    private ItemBoxDataHandler _itemBox;

    /// <summary>
    /// このゲームオブジェクトが表示されたとき呼ばれる
    /// </summary>
    private void OnEnable()
    {
        if (_itemBox.isFull())
        {
            _depositButton.interactable = false;
        }
        else
        {
            _depositButton.interactable = true;
        }
    }
}
