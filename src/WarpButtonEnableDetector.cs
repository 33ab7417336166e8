/*
 * Each time the object is enabled, it shows or hides the parent button of every listed place. The
 * current gate's own place and places with no saved flag are hidden, and the rest follow their
 * saved open flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarpButtonEnableDetector : MonoBehaviour
{
    [SerializeField] private List<PlaceText> _placeList;
    [SerializeField] private WarpEventHandler _warpEvent;

    private void OnEnable()
    {
        for(int i=0; i < _placeList.Count; i++)
        {
            ModeGetter gMode = AllDataAccessor.Instance.getMode();
            // Same key as WarpEventHandler.getWarpKey: mode info plus the warp tag, with the place
            // name appended below.
            string key = gMode.addModeInfo(DataKey.DATAKEY_EVENT_INFO, gMode.getMode()) + DataKey.TAG_EVENT_WARP;
            string place = WarpPlaceKeyChanger.Instance.changeKeyToName(_placeList[i].PlaceKey);
            GameObject button = _placeList[i].transform.parent.gameObject;
            if (_warpEvent.PlaceKey.Equals(_placeList[i].PlaceKey))
            {
                changeButtonState(button, false);
                continue;
            }
            if (!ES2.Exists(key + place))
            {
                changeButtonState(button, false);
                continue;
            }
            bool state = ES2.Load<bool> (key + place);
            changeButtonState(button, state);
        }
    }

    private void changeButtonState(GameObject button, bool enable)
    {
        button.SetActive(enable);
    }
}
