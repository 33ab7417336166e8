/*
 * Wanders the object around its starting point. Every _time seconds, a new goal is picked inside a
 * square reaching _radius from the start on each axis. Each frame, the object steps toward the
 * goal at up to _speed units per second on each axis, while z keeps its current value.
 */
using UnityEngine;

/// <summary>
/// ランダムにポジション決める
/// </summary>
public class RandomPosition : MonoBehaviour {

    /// <summary>
    /// ポジション初期
    /// </summary>
    private Vector3 _startPosition;

    /// <summary>
    /// 半径
    /// </summary>
    [SerializeField]
    private float _radius;

    /// <summary>
    /// 何秒ごとに更新するか
    /// </summary>
    [SerializeField]
    private float _time;

    /// <summary>
    /// スピード
    /// </summary>
    [SerializeField]
    private float _speed;

    /// <summary>
    /// 過ぎてから時間
    /// </summary>
    private float _spendTime;

    /// <summary>
    /// ゴールポジション
    /// </summary>
    private Vector3 _goal;

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Awake()
    {
        _spendTime = 0.0f;
        _startPosition = transform.position;
        // Because the goal starts at the start point, the object rests until the first interval
        // passes.
        _goal = _startPosition;
    }
	
    /// <summary>
    /// 更新処理
    /// </summary>
	void Update ()
    {
        _spendTime += Time.deltaTime;
        if (_spendTime >= _time)
        {

            // The area is a square, not a circle: with the start at (0,0) and a radius of 2, the
            // goal can be (2,-2).
            float x = Random.Range(_startPosition.x - _radius, _startPosition.x + _radius);
            float y = Random.Range(_startPosition.y - _radius, _startPosition.y + _radius);
            _goal = new Vector2(x, y);
            _spendTime = 0.0f;
        }

        // The axes move independently, so diagonal steps reach up to about 1.41 times _speed.
        float currentX = Mathf.MoveTowards(transform.position.x, _goal.x, _speed * Time.deltaTime);
        float currentY = Mathf.MoveTowards(transform.position.y, _goal.y, _speed * Time.deltaTime);
        transform.position = new Vector3(currentX, currentY, transform.position.z);
	}
}
