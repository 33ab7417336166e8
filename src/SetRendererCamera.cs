/*
 * Keeps this object's Canvas pointed at the current main camera by assigning Camera.main at Start
 * and on every active-scene change, and unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetRendererCamera : MonoBehaviour
{
    private void Awake()
    {
        //シーンが変わったらカメラを取得し直し
        SceneManager.activeSceneChanged += GetWorldCamera;
    }

    private void Start()
    {
        //キャンバスのメインカメラの設定
        GetWorldCamera(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());
    }

    /// <summary>交代先のカメラ</summary>
    private void GetWorldCamera(Scene sceneBefore, Scene sceneAfter)
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
        // Each reassignment also turns multi-touch input off globally.
        Input.multiTouchEnabled = false;
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= GetWorldCamera;
    }

}
