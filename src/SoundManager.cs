using UnityEngine;

/// <summary>
/// Gives access to the sound effect and music managers and sets the master volume.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>効果音</summary>
	[SerializeField]
	private SEManager _managerSE = null;

	/// <summary>BGM</summary>
	[SerializeField]
	private BGMManager _managerBGM = null;

	/// <summary>Volumes at or below this many decibels are silent.</summary>
	private const float MIN_VOLUME = -80f;

	/// <summary>シングルトン</summary>
	private static SoundManager _instance;
	public static SoundManager Instance
	{
		get
		{
			if (_instance == null)
			{
				//インスタンスを探す
				_instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if (_instance == null)
				{
					Debug.LogError(typeof(SoundManager) + "is nothing");
				}
			}
			return _instance;
		}
	}

	public SEManager ManagerSE
	{
		get { return _managerSE; }
	}

	public BGMManager ManagerBGM
	{
		get { return _managerBGM; }
	}

	/// <summary>
	/// Sets the master volume in decibels: 0 is full volume, -80 is off.
	/// </summary>
	public void SetMasterVolume(float volume)
	{
		float linear = 0f;
		if (volume > MIN_VOLUME)
		{
			linear = Mathf.Clamp01(Mathf.Pow(10f, volume / 20f));
		}
		AudioListener.volume = linear;
	}
}
