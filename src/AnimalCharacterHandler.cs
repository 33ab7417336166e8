/*
 * Drives one spawned animal. When the surprise ends or a player touches it, it faces left or
 * right, plays the matching escape animation and hides the surprise object one frame later. It
 * then destroys itself five seconds afterwards. The name set by the creator is the prefix of the
 * escape state name, and _find is the only switch between idling and the countdown in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalCharacterHandler : MonoBehaviour {

    /// <summary>
    /// ビックリアニメション
    /// </summary>
    [SerializeField]
    private Animator _surpriseAnime;

    /// <summary>
    /// すれ違いアニメーション
    /// </summary>
    [SerializeField]
    private Animator _escapeAnime;

    /// <summary>
    /// 速度X
    /// </summary>
    private float SPEED_X = 3.0f;

    /// <summary>
    /// 速度Y
    /// </summary>
    private float SPEED_Y = 3.0f;

    /// <summary>
    /// 動物の名前
    /// </summary>
    private string _animalName;

    /// <summary>
    /// 過ぎてから時間
    /// </summary>
    private float _spendTime;

    /// <summary>
    /// 逃げるフラグ
    /// </summary>
    private bool _find;

    /// <summary>
    /// プロパティー
    /// </summary>
    public string AnimalName
    {
        set
        {
            _animalName = value;
        }
    }
        /// <summary>
        /// 衝突判定
        /// </summary>
    public void triggerEnterAnimal(bool up, bool left)
    {
        endSurprise(up, left);
    }

    /// <summary>
    /// びっくりアニメーションの終了処理
    /// </summary>
    public void endSurprise(bool up, bool left)
    {
        // The flag is inverted in the state name: with up true and a name of "Rabbit", the state
        // played is "RabbitDownEscapeAnimation", and with up false it is
        // "RabbitUpEscapeAnimation".
        string type = "Up";
        if(up)
        {
            type = "Down";
            // The sign flips again on each call with up true, so two such calls restore it.
            SPEED_Y *= -1.0f;
        }
        Vector3 scale = this.transform.localScale;
        // The x scale is set to exactly -1 or 1, which replaces any _scaleX the creator applied.
        if (left)
        {
            scale.x = -1.0f;
        }
        else
        {
            scale.x = 1.0f;
        }
        this.transform.localScale = scale;
        // The surprise object is hidden one frame later by the coroutine, not here.
        StartCoroutine("removeSurpriseCoroutine");
        _escapeAnime.gameObject.SetActive(true);
        _escapeAnime.Play(_animalName + type + "EscapeAnimation");
        // From here on, Update adds frame time toward the removal.
        _find = true;
    }

    /// <summary>
    /// 驚きオブジェクト消すコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator removeSurpriseCoroutine()
    {
        yield return null;
        _surpriseAnime.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        if (!_find)
        {
            return;
        }
        destory();
    }

    /// <summary>
    /// 消える時間
    /// </summary>
    private void destory()
    {
        _spendTime += Time.deltaTime;
        // The time counts from the first endSurprise call, and later calls don't reset it; once 5
        // seconds of deltaTime have accumulated, the whole animal object goes.
        if (_spendTime >= 5.0f)
        {
            DestroyObject(this.gameObject);
        }
    }
}
