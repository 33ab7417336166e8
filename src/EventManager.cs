/*
 * Waits for the EventCSVLoader on the same object to finish loading, then hands each loaded event
 * to every EventArea in the inspector list whose EventName equals the event's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CSVを持ってるオブジェクトからデータを受け取って各エリアへ情報を展開する
/// </summary>
[RequireComponent(typeof(EventCSVLoader))]
public class EventManager : MonoBehaviour
{
    [SerializeField] private List<EventArea> _eventList;
    private EventCSVLoader _loader;

  
    private void Awake()
    {
        _loader = this.GetComponent<EventCSVLoader>();
    }


    private IEnumerator Start()
    {
        // Start runs as a coroutine so the loop reads the loader only after IsEndLoaded turns
        // true.
        yield return new WaitUntil(() => _loader.IsEndLoaded);
        int loadCount = _loader.getEventCount();
        for (int i = 0; i < loadCount; i++)
        {
            EventInfoKeeper info = _loader.searchEventInfo(i);
            addEventData(info);
        }
    }

    /// <summary>
    /// 見つけたイベント情報を適合するエリアに挿入
    /// </summary>
    /// <param name="info"></param>
    private void addEventData(EventInfoKeeper info)
    {
        for(int i = 0; i < _eventList.Count; i++)
        {
            EventArea area = _eventList[i];
            // There is no break, so an event whose name matches several areas is added to each of
            // them, and an event that matches none is dropped.
            if (!info.EventName.Equals(area.EventName))
            {
                continue;
            }
            area.addEventData(info);
        }
    }
}
