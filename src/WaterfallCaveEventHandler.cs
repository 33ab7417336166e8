/*
 * Handles the cave warp event. For event number 1, it saves _fadePosition as the player position
 * under the mode-specific player key and then starts the scene change through the fader; other
 * numbers only yield once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//EventNumber
//1:Warp
public class WaterfallCaveEventHandler : BaseEventHandler
{
    [SerializeField] private SceneFader _fade;
    [SerializeField] private Vector3 _fadePosition;

    public override IEnumerator executeEvent(EventInfoKeeper info)
    {
        if (info.EventNumber == 1)
        {
            ModeGetter gMode = AllDataAccessor.Instance.getMode();
            string key = gMode.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, gMode.getMode());
            ES2.Save(_fadePosition, key + DataKey.TAG_PLAYER_POSITION);
            _fade.changeScene();
        }
        yield return null;
    }
}
