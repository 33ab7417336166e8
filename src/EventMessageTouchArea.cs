/*
 * Turns a touch on this UI object into a press of the event's yes button. Each frame it looks for
 * a touch that has just begun and skips touches that are not over UI. It then raycasts every UI
 * element under the point, and if one of them carries this object's name, it plays the button
 * sound and calls clickYesButton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;



public class EventMessageTouchArea : MonoBehaviour
{
    [SerializeField] private EventPlayerButton _eventButton;
    [SerializeField] private SoundPlayer _soundPlayer;

    private void Update()
    {
        TouchInfo touchInfo = TouchUtility.GetTouch();
        if(touchInfo == TouchInfo.Began)
        {
            Vector3 touchPos = TouchUtility.GetTouchPosition();
            if (!TouchUtility.isTouchUI(touchPos))
            {
                return;
            }
            List<RaycastResult> results = searchUIs(touchPos);
            // The match is by GameObject name, so any hit object with the same name as this one
            // also counts.
            if (isTouchMyUI(results))
            {
                SoundManager.Instance.ManagerSE.playSoundEffect("sound_button");
                _eventButton.clickYesButton();
            }
        }
    }

    /// <summary>
    /// タッチした場所のUIを全て取得
    /// </summary>
    /// <param name="touchPos"></param>
    /// <returns></returns>
    private List<RaycastResult> searchUIs(Vector3 touchPos)
    {
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        pointer.position = touchPos;
        List<RaycastResult> list = new List<RaycastResult>();
        // RaycastAll fills the list with every UI hit at the position, not only the topmost one.
        EventSystem.current.RaycastAll(pointer, list);
        return list;
    }

    /// <summary>
    /// 探しているUIを見つけたか
    /// </summary>
    /// <param name="results"></param>
    /// <returns></returns>
    private bool isTouchMyUI(List<RaycastResult> results)
    {
        foreach (RaycastResult result in results)
        {
            string name = result.gameObject.name;
            if (name.Equals(this.gameObject.name))
            {
                return true;
            }
        }
        return false;
    }
}
