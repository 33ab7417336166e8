/*
 * Caps the frame rate at 30 fps when the object awakes.
 */
using UnityEngine;

public class FPSSetting : MonoBehaviour
{
    void Awake()
    {
        //画面リフレッシュレートを垂直同期無効に設定
        QualitySettings.vSyncCount = 0;
        //FPSを30fpsに設定
        Application.targetFrameRate = 30;
    }

}
