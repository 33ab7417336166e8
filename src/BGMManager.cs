using UnityEngine;

/// <summary>
/// Keeps the background music source.
/// </summary>
public class BGMManager : MonoBehaviour
{
	[SerializeField]
	private AudioSource _audioSource;

	/// <summary>
	/// Pauses the music with true and resumes it where it stopped with false.
	/// </summary>
	public void PauseBGM(bool pause)
	{
		if (_audioSource == null)
		{
			return;
		}
		if (pause)
		{
			_audioSource.Pause();
		}
		else
		{
			_audioSource.UnPause();
		}
	}
}
