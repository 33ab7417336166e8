/*
 * Fades this sprite out once it enters a trigger whose tag contains "OffLimit", lowering alpha
 * each frame until it reaches zero, while the object itself stays in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalFadeCharacterCollider : MonoBehaviour {

    /// <summary>
    /// 画像データ
    /// </summary>
    [SerializeField]
    private SpriteRenderer _render;
    
    /// <summary>
    /// 消えるスピード
    /// </summary>
    private float SPEED_FADE = 0.3f;

    /// <summary>
    /// 何かに接触したとき
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag.Contains("OffLimit"))
        {
            StartCoroutine("fadeCoroutine");
        }
    }

    /// <summary>
    /// フェードアウトコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator fadeCoroutine()
    {
        Color color = _render.color;
        float alpha = color.a;
        while (true)
        {
            // SPEED_FADE is the fade length in seconds: alpha 1 drops by deltaTime / 0.3 each
            // frame and reaches 0 after about 0.3 seconds.
            alpha -= Time.deltaTime / SPEED_FADE;
            alpha = Mathf.Clamp(alpha, 0, 1);
            color.a = alpha;
            _render.color = color;
            if (alpha <= 0.0f) { yield break; }
            yield return null;
        }
    }
}
