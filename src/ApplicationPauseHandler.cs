/*
 * Passes app pause and quit events to an ApplicationPauseInterface found on the same GameObject,
 * calling applicationPause(true). Resuming (pause == false) is not passed on.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ApplicationPauseHandler : MonoBehaviour
{
    private ApplicationPauseInterface _appPause;

    #region use unity monobehaviour
    void Awake()
    {
        // The interface is looked up once here. If it is missing, both handlers below only log.
        _appPause = GetComponent<ApplicationPauseInterface>();
        Debug.Log("AppPause:" + _appPause);
    }

    void OnApplicationPause(bool pause)
    {
        Debug.Log("OnAppPause(OnApp):" + pause);
        if (pause && _appPause != null)
        {
            _appPause.applicationPause(true);
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit 外");

        Debug.Log("OnApplicationQuit elseの中");

        // Quit is passed on the same way as a pause, so the interface receives true in both cases.
        if (_appPause != null)
        {
            _appPause.applicationPause(true);
        }
     
    }
    #endregion
}
