/*
 * Maps warp place keys to place names using an inspector list and lets callers walk that list by
 * index. The static Instance finds the scene's object on first use and caches it. The warp
 * handlers build their save keys from the names returned here.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarpPlaceKeyChanger : MonoBehaviour
{

    [System.Serializable]
    public struct StructPlaceName
    {
        [SerializeField] private StaticTextKey.PLACE_KEY _placeKey;
        [SerializeField] private string _placeName;

        public StaticTextKey.PLACE_KEY PlaceKey
        {
            get { return _placeKey; }
        }
        public string PlaceName
        {
            get { return _placeName; }
        }
    }

    [SerializeField] private List<StructPlaceName> _placeList;
    private static WarpPlaceKeyChanger _instance;

    public static WarpPlaceKeyChanger Instance
    {
        get
        {
            if (_instance == null)
            {
                // If no such object exists, an error is logged and null is returned, and the next
                // call searches again.
                _instance = (WarpPlaceKeyChanger)FindObjectOfType(typeof(WarpPlaceKeyChanger));
                if (_instance == null)
                {
                    Debug.LogError(typeof(WarpPlaceKeyChanger) + "is nothing");
                }
            }
            return _instance;
        }
    }

    public string changeKeyToName(StaticTextKey.PLACE_KEY placeKey)
    {
        for(int i=0; i < _placeList.Count; i++)
        {
            if (_placeList[i].PlaceKey.Equals(placeKey))
            {
                return _placeList[i].PlaceName;
            }
        }
        return string.Empty;
    }

    public StaticTextKey.PLACE_KEY getKey(int index)
    {
        // An out-of-range index falls back to the first entry's key.
        if(_placeList.Count <= index || index < 0)
        {
            return _placeList[0].PlaceKey;
        }
        return _placeList[index].PlaceKey;
    }

    public int getCount()
    {
        return _placeList.Count;
    }
}
