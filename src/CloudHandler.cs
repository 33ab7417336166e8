using UnityEngine;

/// <summary>
/// Moves a cloud left at constant speed and destroys it once it passes the left edge.
/// </summary>
public class CloudHandler : MonoBehaviour
{
    /// <summary>
    /// スピードx
    /// </summary>
    [SerializeField]
    private float _speed;

    /// <summary>
    /// 自分のRigidBody
    /// </summary>
    private Rigidbody2D _rigidbody;

    /// <summary>
    /// スピードプロパティ
    /// </summary>
    public float Speed
    {
        set
        {
            _speed = value;
            // The velocity is updated at once, since OnEnable has already run for a freshly
            // spawned cloud.
            _rigidbody.velocity = new Vector2(-_speed, 0.0f);
        }
    }

    /// <summary>
    /// 初期処理
    /// </summary>
    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// このゲームオブジェクトが表示されたときよばれる
    /// </summary>
    private void OnEnable()
    {
        _rigidbody.velocity = new Vector2(-_speed, 0.0f);
    }

    
    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        // The cloud is removed at world X −14.35, so it must start to the right of this.
        if(transform.position.x <= -14.35)
        {
            DestroyObject(gameObject);
        }
    }
}
