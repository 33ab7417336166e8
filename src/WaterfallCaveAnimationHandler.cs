/*
 * Relays two end-of-animation calls to the assigned IntoPondBaseEventHandler, which the PondEvent
 * setter can replace at run time.
 */
using UnityEngine;


public class WaterfallCaveAnimationHandler : MonoBehaviour
{
    [SerializeField] private IntoPondBaseEventHandler _pondEvnet;
    public IntoPondBaseEventHandler PondEvent
    {
        set { _pondEvnet = value; }
    }

    public void endthroughAnime()
    {
        Debug.Log("EndThrow:" + _pondEvnet);
        _pondEvnet.endthroughAnime();
    }

    public void endLakeSplashAnime()
    {
        _pondEvnet.endLakeSplashAnime();
    }

}
