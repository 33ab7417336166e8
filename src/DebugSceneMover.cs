/*
 * Debug jump: it stores a fixed position and the fader's target scene as the player's saved
 * position and scene for the current mode. It then starts the fader's scene change.
 */
using UnityEngine;

public class DebugSceneMover : MonoBehaviour {

    [SerializeField]
    private SceneFader _fader;

    [SerializeField]
    private Vector3 _pos;

    public void changeScene() {
        var modeGetter = AllDataAccessor.Instance.getMode();
        string playerKey = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
        Debug.Log("debugSceneMover:" + _pos + " sceneName;" + _fader.SceneName + " name:" + base.name);
        // Both values are written before the scene change begins.
        ES2.Save<Vector3>(_pos, playerKey + DataKey.TAG_PLAYER_POSITION);
        ES2.Save<string>(_fader.SceneName, playerKey + DataKey.TAG_PLAYER_SCENE);
        _fader.changeScene();
    }
}
