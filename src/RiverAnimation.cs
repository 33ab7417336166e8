/*
 * Scrolls the main texture of the shared material vertically by 0.3 per second, wrapping at 1, so
 * one cycle takes about 3.3 seconds for every renderer using that material.
 */
using UnityEngine;

public class RiverAnimation : MonoBehaviour {

    /// <summary>
    /// 初期化処理
    /// </summary> 
    void Start()
    {
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        //オフセットの計算     
        float py = Mathf.Repeat(Time.time * 0.075f * 4, 1);
        Vector2 offset = new Vector2(0, py);

        //オフセットの設定
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }
}
