// A plain stand-in for the ad service (Unity Ads), written for this project; nothing is shown.
using UnityEngine;

/// <summary>
/// Logs every ad request and shows nothing. The rewarded ad is always ready and, when shown,
/// answers its caller with the "successAdvertise" message at once, so the game goes on.
/// </summary>
public class UnityAdsManager
{
    public enum AdType
    {
        banner,
        insert,
    }

    private static UnityAdsManager _instance;

    public static UnityAdsManager InstanceUnityAds
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UnityAdsManager();
            }
            return _instance;
        }
    }

    /// <summary>Asks for a banner or interstitial ad shown with the given chance in percent.</summary>
    public void ShowAd(AdType type, int percent)
    {
        Debug.Log("[Ads] UnityAds ShowAd " + type + " (" + percent + "%): nothing shown");
    }

    /// <summary>Reports an analytics event.</summary>
    public void onSetEvent(string eventName)
    {
        Debug.Log("[Ads] UnityAds event " + eventName);
    }

    public bool isReadyRewardedAd()
    {
        return true;
    }

    /// <summary>"Shows" the rewarded ad and answers the caller as a watched ad would.</summary>
    public void ShowRewardedAd(GameObject caller)
    {
        Debug.Log("[Ads] UnityAds ShowRewardedAd: nothing shown, reported as watched");
        if (caller != null)
        {
            caller.SendMessage("successAdvertise");
        }
    }
}
