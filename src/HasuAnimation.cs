using UnityEngine;

/// <summary>
/// Starts the lotus animation with its own speed and cycle offset, so copies do not move in sync.
/// </summary>
public class HasuAnimation : MonoBehaviour
{
    /// <summary>
    /// アニメーター
    /// </summary>
    [SerializeField]
    private Animator _animator;

    /// <summary>
    /// Offset 調整用
    /// </summary>
    [SerializeField]
    private float _offSet;

    /// <summary>
    /// アニメーション速さ
    /// </summary>
    [SerializeField]
    private float _speed = 1;

    /// <summary>
    /// アニメーションさせるかフラグ
    /// </summary>
    [SerializeField]
    private bool _playAnime = true;

    /// <summary>
    /// 初期化処理
    /// </summary>
	void Start()
    {
        if (_playAnime)
        {
            // The Animator must define the float parameters "Speed" and "CycleOffset".
            _animator.SetFloat("Speed", _speed);
            _animator.SetFloat("CycleOffset", _offSet);
            _animator.Play("HasuAnimation");
        }
    }
}
