using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a random cloud every 10 seconds at a random height and speed.
/// </summary>
public class CloudCreator : MonoBehaviour
{

    /// <summary>
    /// 雲のリスト
    /// </summary>
    [SerializeField]
    private List<CloudHandler> _clouds;

    /// <summary>
    /// 親オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _parent;

    /// <summary>
    /// 高さの最小
    /// </summary>
    [SerializeField]
    private float _minY;

    /// <summary>
    /// 高さの最大
    /// </summary>
    [SerializeField]
    private float _maxY;

    /// <summary>
    /// スピードの最小
    /// </summary>
    [SerializeField]
    private float _minSpeed;

    /// <summary>
    /// スピードの最大
    /// </summary>
    [SerializeField]
    private float _maxSpeed;

    /// <summary>
    /// 過ぎてから時間
    /// </summary>
    private float _spendTime;

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        _spendTime += Time.deltaTime;
        // The first cloud appears only after 10 seconds, and the timer resets after each spawn.
        if (_spendTime < 10.0f)
        {
            return;
        }
        _spendTime = 0.0f;
        // The int overload of Random.Range excludes the max, so every list entry can be chosen. An
        // empty list would fail in createCloud.
        int index = Random.Range(0, _clouds.Count);
        GameObject cloud = createCloud(index, getRandomPos());
        CloudHandler handler = cloud.GetComponent<CloudHandler>();
        if (handler != null)
        {
            // The speed is applied after instantiation, because the cloud's Awake has already
            // cached its Rigidbody2D by then.
            handler.Speed = getRandomSpeed();
        }
    }

    /// <summary>
    /// 雲生成
    /// </summary>
    /// <param name="index"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    private GameObject createCloud(int index, Vector3 pos)
    {
        GameObject cloud = Instantiate(_clouds[index].gameObject, _parent.transform);
        cloud.transform.SetParent(_parent.transform);
        cloud.transform.localPosition = pos;
        return cloud;
    }

    /// <summary>
    /// ランダムポジション返す
    /// </summary>
    /// <returns></returns>
    private Vector3 getRandomPos()
    {
        float y = Random.Range(_minY, _maxY);
        // Clouds always spawn at local X 0 and drift left from there.
        return new Vector3(0.0f, y, 0.0f);
    }

    /// <summary>
    /// ランダムスピード返す
    /// </summary>
    /// <returns></returns>
    private float getRandomSpeed()
    {
        return Random.Range(_minSpeed, _maxSpeed);
    }
}
