using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Letterboxes the camera to the design size and converts between screen and world. The design
/// size is fitted whole into the screen; the space left over on one axis becomes black bars.
/// </summary>
public class Display : MonoBehaviour
{
	/// <summary>デザインの画面サイズ(ピクセル)</summary>
	[SerializeField]
	private Vector2 _displaySize = new Vector2(1136f, 640f);

	/// <summary>対象のカメラ(なければメインカメラ)</summary>
	[SerializeField]
	private Camera _camera = null;

	/// <summary>シングルトン</summary>
	private static Display _instance;
	public static Display Instance
	{
		get
		{
			if (_instance == null)
			{
				//インスタンスを探す
				_instance = (Display)FindObjectOfType(typeof(Display));
				if (_instance == null)
				{
					Debug.LogError(typeof(Display) + "is nothing");
				}
			}
			return _instance;
		}
	}

	private void Awake()
	{
		applyCameraRect();
	}

	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		applyCameraRect();
	}

	/// <summary>
	/// Applied every frame, so a new camera or a new screen size is letterboxed at once.
	/// </summary>
	private void Update()
	{
		applyCameraRect();
	}

	/// <summary>
	/// デザインの画面サイズ(ピクセル)
	/// </summary>
	public Vector2 getDisplaySize()
	{
		return _displaySize;
	}

	/// <summary>
	/// Screen size over design size per axis. The smaller one is the scale the design is drawn at.
	/// </summary>
	public Vector2 getDisplayScales()
	{
		return new Vector2(Screen.width / _displaySize.x, Screen.height / _displaySize.y);
	}

	/// <summary>
	/// World size of the whole screen at the camera's scale, bars included; CameraLimit scales it
	/// by the camera rect to get the view.
	/// </summary>
	public Vector2 getWorldSize()
	{
		Camera cam = getCamera();
		if (cam == null || Screen.width <= 0 || Screen.height <= 0)
		{
			return Vector2.zero;
		}
		Rect rect = getCameraRect();
		float worldPerPixel = 2f * cam.orthographicSize / (rect.height * Screen.height);
		return new Vector2(Screen.width * worldPerPixel, Screen.height * worldPerPixel);
	}

	/// <summary>
	/// Screen pixel to world position on the z = 0 plane the player walks on.
	/// </summary>
	public Vector3 changeScreenToWorldPosition(Vector3 pos)
	{
		Camera cam = getCamera();
		if (cam == null)
		{
			return Vector3.zero;
		}
		Vector3 world = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
		world.z = 0f;
		return world;
	}

	/// <summary>
	/// Viewport rect that fits the design aspect into the screen, centred: bars left and right on a
	/// wider screen, top and bottom on a taller one.
	/// </summary>
	private Rect getCameraRect()
	{
		Vector2 scales = getDisplayScales();
		if (scales.x > scales.y)
		{
			float width = scales.y * _displaySize.x / Screen.width;
			return new Rect((1f - width) / 2f, 0f, width, 1f);
		}
		float height = scales.x * _displaySize.y / Screen.height;
		return new Rect(0f, (1f - height) / 2f, 1f, height);
	}

	private void applyCameraRect()
	{
		Camera cam = getCamera();
		if (cam == null || Screen.width <= 0 || Screen.height <= 0)
		{
			return;
		}
		cam.rect = getCameraRect();
	}

	private Camera getCamera()
	{
		if (_camera != null)
		{
			return _camera;
		}
		return Camera.main;
	}
}
