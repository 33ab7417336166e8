/*
 * Each time the object is enabled, it counts _sec seconds of frame time and then calls stopTimer
 * on the PauseTimer once; after that, Update does nothing until the next OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventWindowTimeStopper : MonoBehaviour
{
    [SerializeField]
    private PauseTimer _timer;

    private float _spendTime;
    [SerializeField]
    private float _sec = 0.1f;


    /// <summary>
    /// Starts true, so Update does nothing before the first OnEnable.
    /// </summary>
    private bool _stop = true;

    private void OnEnable()
    {
        _stop = false;
        _spendTime = 0.0f;
    }

    private void Update()
    {
        if(!_stop)
        {
            _spendTime += Time.deltaTime;
            if(_spendTime>=_sec)
            {
                _timer.stopTimer();
                _stop = true;
            }
        }
    }
}
