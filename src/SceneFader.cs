/*
 * Starts a faded scene change through FadeManager using the inspector's exit and enter times,
 * either to the serialized scene name or to a given one. A request made while a fade is already
 * running is ignored.
 */
using UnityEngine;

public class SceneFader : MonoBehaviour
{
    [SerializeField]
    private string _sceneName = null;
    [SerializeField]
    private float _exitTime;
    [SerializeField]
    private float _enterTime;

    public string SceneName
    {
        get { return _sceneName; }
    }

    public void changeScene()
    {
        if (FadeManager.Instance.isFading == false)
        {
            FadeManager.Instance.LoadLevel(_sceneName, _exitTime, _enterTime);
        }
    }

    public void changeScene(string sceneName)
    {
        if (FadeManager.Instance.isFading == false)
        {
            // Only this overload checks for the gallery scene before requesting an insert ad; the
            // parameterless overload never requests one, even when _sceneName names that scene.
            if(sceneName == "GalleryScene")
            {
                // ギャラリーシーンに移る場合は広告を再生
                UnityAdsManager.InstanceUnityAds.ShowAd(UnityAdsManager.AdType.insert, 25);
            }
            FadeManager.Instance.LoadLevel(sceneName, _exitTime, _enterTime);
        }
    }
}
