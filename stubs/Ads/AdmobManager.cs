// A plain stand-in for the ad service (AdMob), written for this project; nothing is shown.
using UnityEngine;

/// <summary>Logs the interstitial request and shows nothing.</summary>
public class AdmobManager
{
    private static AdmobManager _instance;

    public static AdmobManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdmobManager();
            }
            return _instance;
        }
    }

    public void showInterstitial()
    {
        Debug.Log("[Ads] AdMob showInterstitial: nothing shown");
    }
}
