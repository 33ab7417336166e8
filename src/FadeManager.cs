using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Changes scenes behind a fade and lives across scenes. isFading is true from the start of the
/// fade out to the end of the fade in; isFadeMax is true from full cover to the end of the fade in.
/// </summary>
public class FadeManager : MonoBehaviour
{
	/// <summary>画面を覆うイメージ(なくてもよい)</summary>
	[SerializeField]
	private Image _fadeImage = null;

	/// <summary>フェードの色</summary>
	[SerializeField]
	private Color _fadeColor = Color.black;

	private bool _isFading = false;
	private bool _isFadeMax = false;

	/// <summary>フェード中かどうか</summary>
	public bool isFading
	{
		get { return _isFading; }
	}

	/// <summary>画面が覆われたかどうか</summary>
	public bool isFadeMax
	{
		get { return _isFadeMax; }
	}

	/// <summary>シングルトン</summary>
	private static FadeManager _instance;
	public static FadeManager Instance
	{
		get
		{
			if (_instance == null)
			{
				//インスタンスを探す
				_instance = (FadeManager)FindObjectOfType(typeof(FadeManager));
				if (_instance == null)
				{
					Debug.LogError(typeof(FadeManager) + "is nothing");
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Only the instance the lookup returns survives; any other copy destroys its GameObject.
	/// </summary>
	private void Awake()
	{
		if (this != Instance)
		{
			Destroy(this.gameObject);
			return;
		}

		// DontDestroyOnLoad works on root objects, so the root this sits under is kept.
		DontDestroyOnLoad(this.transform.root.gameObject);

		setFadeAlpha(0f);
	}

	/// <summary>
	/// Fades out over exitTime seconds, loads the scene at full cover, then fades in over
	/// enterTime seconds. isFading is set at once, so a second request in the same frame is
	/// dropped.
	/// </summary>
	public void LoadLevel(string scene, float exitTime, float enterTime)
	{
		if (_isFading)
		{
			return;
		}
		_isFading = true;
		_isFadeMax = false;
		StartCoroutine(transScene(scene, exitTime, enterTime));
	}

	private IEnumerator transScene(string scene, float exitTime, float enterTime)
	{
		//フェードアウト
		float time = 0f;
		while (time < exitTime)
		{
			setFadeAlpha(time / exitTime);
			yield return null;
			time += Time.deltaTime;
		}
		setFadeAlpha(1f);

		//シーン切り替え
		_isFadeMax = true;
		SceneManager.LoadScene(scene);
		yield return null;

		//フェードイン
		time = 0f;
		while (time < enterTime)
		{
			setFadeAlpha(1f - time / enterTime);
			yield return null;
			time += Time.deltaTime;
		}
		setFadeAlpha(0f);

		_isFadeMax = false;
		_isFading = false;
	}

	/// <summary>
	/// The image is shown only while it covers something, so it never catches touches otherwise.
	/// </summary>
	private void setFadeAlpha(float alpha)
	{
		if (_fadeImage == null)
		{
			return;
		}
		alpha = Mathf.Clamp01(alpha);
		_fadeImage.color = new Color(_fadeColor.r, _fadeColor.g, _fadeColor.b, alpha);
		bool active = alpha > 0f;
		_fadeImage.enabled = active;
		// An image on this object itself is only disabled, as deactivating would stop the fade.
		if (_fadeImage.gameObject != this.gameObject && _fadeImage.gameObject.activeSelf != active)
		{
			_fadeImage.gameObject.SetActive(active);
		}
	}
}
