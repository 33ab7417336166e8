/*
 * On any 2D trigger entry, saves the target position and scene name under the current mode's
 * player key, then starts the scene change through SceneFader.
 */
using UnityEngine;

/// <summary>
/// フェード処理を走らせるためだけのスクリプト
/// </summary>
public class FadeSceneArea : MonoBehaviour
{
    [SerializeField]
    private SceneFader _sceneFader;
    [SerializeField]
    private Vector3 _fadePosition;

    private void OnTriggerEnter2D(Collider2D col)
    {
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        string key = mode.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, mode.getMode());  //タイトルならそのまま、スロットならここにスロットの番号が入る

        //fadeを使って次の部屋に移動する
        //次のシーンの位置をESに保存
        ES2.Save(_fadePosition, key + DataKey.TAG_PLAYER_POSITION);
        //次のシーンの名前をESに保存
        ES2.Save(_sceneFader.SceneName, key + DataKey.TAG_PLAYER_SCENE);
        Debug.Log("fadearea playerPos:"+ _fadePosition + " scenename:" +_sceneFader.SceneName);

        // Both saves happen before changeScene is called, so the values are stored before the
        // transition begins.
        _sceneFader.changeScene();
    }
}
