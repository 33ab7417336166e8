/*
 * Fades the waterfall sound in by growing the AudioSource's max distance from 0 to 50 over about
 * one second. The coroutine starts in Start and ends once the cap is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterfallSoundHandler : MonoBehaviour
{
    /// <summary>
    /// 最大MaxDis
    /// </summary>
    private static float MAX_DISTANCE = 50.0f;

    /// <summary>
    /// MaxDis増えるスピード
    /// </summary>
    private static float SPEED_FADEIN = 1.0f;

    /// <summary>
    /// 滝の音データ
    /// </summary>
    [SerializeField]
    private AudioSource _audio;

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Start()
    {
        _audio.maxDistance = 0;
        StartCoroutine("fadeInSoundCoroutine");
    }

    /// <summary>
    /// フェードインサウンド呼ばれるコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator fadeInSoundCoroutine()
    {
        while (true)
        {
            // SPEED_FADEIN is the fade length in seconds, so a 1/60 s frame adds 50 / 60, about
            // 0.83.
            float value = (Time.deltaTime / SPEED_FADEIN) * MAX_DISTANCE;
            _audio.maxDistance += value;
            // The clamp lands the last step exactly on 50, which ends the loop.
            _audio.maxDistance = Mathf.Clamp(_audio.maxDistance, 0, MAX_DISTANCE);
            if (_audio.maxDistance >= MAX_DISTANCE)
            {
                break;
            }
            yield return null;
        }
    }
}
