using UnityEngine;

/// <summary>
/// Restarts a named animation each time the object is enabled, using the Animator if one is
/// assigned and the legacy Animation otherwise.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    /// <summary>
    /// アニメーションさせる名前
    /// </summary>
    [SerializeField]
    private string _animeName;

    /// <summary>
    /// アニメータ
    /// </summary>
    [SerializeField]
    Animator _animator;

    /// <summary>
    /// アニメーション
    /// </summary>
    [SerializeField]
    Animation _animation;

    /// <summary>
    /// はじめのアニメーションの速さ
    /// </summary>
    [SerializeField]
    private float _startTime;

    /// <summary>
    /// このゲームオブジェクトが表示されている場合に更新時に呼ばれる
    /// </summary>
    private void OnEnable()
    {
        if (_animator != null)
        {
            // _startTime is a normalized time in layer 0, where 0.5 starts the clip halfway.
            _animator.Play(_animeName, 0, _startTime);
        }
        else
        {
            // Without an Animator, _animation must be assigned.
            _animation.Play(_animeName);
        }
    }
}
