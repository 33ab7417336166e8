/*
 * When something whose tag contains "Player" enters this trigger, works out which side of the
 * animal it is on, switches the serialized collider off and hands both directions to the animal
 * handler.
 */
using UnityEngine;

public class AnimalCharacterCollider : MonoBehaviour {

    /// <summary>
    /// アニマルのハンドラ
    /// </summary>
    [SerializeField]
    private AnimalCharacterHandler _animal;

    /// <summary>
    /// 自分のコライダー
    /// </summary>
    [SerializeField]
    private Collider2D _collider;

    /// <summary>
    /// 自分に触れたとき
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log("col:" + col.tag + "タグ");
        if (col.tag.Contains("Player"))
        {
            float distX = col.transform.position.x - this.transform.position.x;
            float distY = col.transform.position.y - this.transform.position.y;
            // Ties count as left and up: a player at (2,5) against an animal at (3,5) gives distX
            // -1, so isTurn is true, and distY 0, so isUp is true.
            bool isTurn = (distX <= 0.0f) ? true : false;
            bool isUp = (distY >= 0.0f) ? true : false;
            _collider.enabled = false;
            _animal.triggerEnterAnimal(isUp, isTurn);
        }
    }
}
