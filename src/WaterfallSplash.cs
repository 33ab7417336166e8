/*
 * Moves a splash sprite down at a random 13 to 15 units per second. After a short random delay, it
 * also fades the sprite out. The object is destroyed once it falls to y 11.5 or becomes fully
 * transparent, whichever comes first.
 */
using UnityEngine;

public class WaterfallSplash : MonoBehaviour {

	/// <summary>
	/// 画像
	/// </summary>
	[SerializeField]
	private SpriteRenderer _splash;

	/// <summary>
	/// スピードー
	/// </summary>
	private float _speed;

	/// <summary>
	/// 消えるスピードー
	/// </summary>
	private float _alphaSpeed;

	/// <summary>
	/// The delay in seconds before fading starts, chosen in Awake between 0.1 and 0.3.
	/// </summary>
	private float _alphaMaxTime;
	
	/// <summary>
	/// 過ぎた時間
	/// </summary>
	private float _spendTime;
	
	/// <summary>
	/// 初期処理
	/// </summary>
	private void Awake()
	{
		_speed = Random.Range(13.0f,15.0f);
		_alphaSpeed = Random.Range(0.5f,1.5f);
		_alphaMaxTime = Random.Range(0.1f,0.3f);
		// Replaces the inspector reference with this object's own SpriteRenderer.
		_splash = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		Vector3 pos =  transform.position;
		pos.y -= Time.deltaTime * _speed;
		transform.position = pos;
		if(transform.position.y <= 11.5f)
		{
			DestroyObject(gameObject);
			// Stops the frame here, so no fade step runs after the destroy request.
			return;
		}

		_spendTime += Time.deltaTime;
		if(_spendTime < _alphaMaxTime){
			return;
		}

		Color color = _splash.color;
		// With _alphaSpeed 1, full alpha reaches 0 one second after the delay.
		color.a -= _alphaSpeed * Time.deltaTime;
		color.a = Mathf.Clamp(color.a, 0, 1.0f);
		_splash.color = color;
		if(_splash.color.a <= 0.0f)
		{
			DestroyObject(gameObject);
		}
	}
}
