using UnityEngine;

public class WaterfallAnimation : MonoBehaviour {
	/// <summary>
	/// Waterfallの流れる速さ
	/// </summary>
	public float _speed;

	// Update is called once per frame
	void Update () {
        //オフセットの計算     
        float py = Mathf.Repeat(Time.time * _speed * 4, 1);
        // Changing sharedMaterial affects every object that shares the material.
        Vector2 offset = new Vector2(0, py);
        //オフセットの設定
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }
}
