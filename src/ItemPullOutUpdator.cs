/*
 * Each time this is enabled, it lets the pull-out button be pressed only while the bag has room,
 * with no refresh while it stays active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPullOutUpdator : MonoBehaviour
{
    /// <summary>
    /// アイテム情報を保持しているオブジェクト
    /// </summary>
    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    /// <summary>
    /// 出すボタン
    /// </summary>
    [SerializeField]
    private Button _pullOutButton;

    /// <summary>
    /// このゲームオブジェクトが表示されたとき呼ばれる
    /// </summary>
    private void OnEnable()
    {
        bool isFull = AllDataAccessor.Instance.getBagHandler().isFull();
        if (isFull)
        {
            _pullOutButton.interactable = false;
        }
        else
        {
            _pullOutButton.interactable = true;
        }
    }
}
