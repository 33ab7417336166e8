/*
 * Copies the sentence of the event that EventAreaKeeper currently holds into a UI Text; when no
 * event is held, the text keeps its previous content.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventMessageUpdator : MonoBehaviour
{
    [SerializeField] private EventAreaKeeper _areaKeeper;
    [SerializeField] private Text _messageText;

    /// <summary>
    /// EventAreaKeeper が現在持ってるイベントの情報からメッセージを更新
    /// </summary>
    public void updateMessage()
    {
        EventInfoKeeper info = _areaKeeper.NowEvent;
        if (info == null)
        {
            return;
        }
        _messageText.text = info.EventSentence;
    }
}
