/*
 * Holds a shared fade image. changeFadeImage shows or hides it, and fadeCoroutine ramps its alpha
 * over a given number of seconds. Callers activate the image before fading and hide it afterwards.
 */
using UnityEngine;
using System.Collections;

public class FadeEventCoroutine : MonoBehaviour {

    /// <summary>フェード用イメージ</summary>
    [SerializeField]
    UnityEngine.UI.Image _fadeImage;

    /// <summary>
    /// Image変更
    /// </summary>
    /// <param name="view">true->表示、false->非表示</param>
    public void changeFadeImage(bool view) {
        _fadeImage.gameObject.SetActive(view);
    }

    /// <summary>フェードのコルーチン</summary>
    /// <param name="fadeOut">フェードアウトならtrue</param>
    public IEnumerator fadeCoroutine(bool fadeOut, float sec) {
        Color fadeColor = _fadeImage.color;
        float spendTime = 0;

        while (true) {
            spendTime += Time.deltaTime;
            // The elapsed time divided by sec gives a fade-out ramp from 0 up to 1, and 1 minus
            // that value gives a fade-in. For example, with sec 0.5, a fade-in is at alpha 0.6
            // after 0.2 s. The value is not clamped, so the last frame can overshoot past 0 or 1.
            float alpha = spendTime / sec;
            if (!fadeOut)
                alpha = 1 - alpha;

            fadeColor = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha);
            _fadeImage.color = fadeColor;

            if (fadeOut && alpha >= 1) {
                break;
            }
            else if (!fadeOut && alpha <= 0) {
                break;
            }

            yield return null;
        }
        yield break;
    }
}
