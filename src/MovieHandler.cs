/*
 * Shows a video on demand and reports when it is done. BGM is paused and the movie surface is
 * shown. A coroutine then waits for the player component to clear its playing flag. After that it
 * resumes BGM when no end image is set, hides the surface if configured, and sets EndMovie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class MovieHandler : MonoBehaviour {
	[SerializeField]
	private CheckVideoPlaying _videoPlaying;
	[SerializeField]
	private VideoClip _videoClip;
	[SerializeField]
	private GameObject _movieTexture;
	[SerializeField]
	private AudioSource _audioSource;
	[SerializeField]
	private GameObject _movieEndImage;
	[SerializeField]
	private string _movieTag;


	private bool _endMovie;
	[SerializeField]
	private bool _isDisableTexture = true;
	public bool EndMovie {
		get {
			return _endMovie;
		}
	}

	/// <summary>
	/// PlayVideo sets the playing flag at once, before the coroutine first checks it, so the wait
	/// cannot end before playback begins.
	/// </summary>
	public void startMovie() {
		SoundManager.Instance.ManagerBGM.PauseBGM (true);
		if (_movieEndImage) {
			_movieEndImage.SetActive (true);
		}
		_videoPlaying.PlayVideo (_videoClip, _audioSource);
		_movieTexture.SetActive (true);
		StartCoroutine ("movieEndCoroutine");
	}
		

	private IEnumerator movieEndCoroutine() {
		yield return new WaitUntil(() => {return _videoPlaying.StartVideo == false;});
		if (!_movieEndImage) {
			// When an end image is configured, BGM stays paused here and nothing else in this
			// class resumes it.
			SoundManager.Instance.ManagerBGM.PauseBGM (false);
		}
		if (_isDisableTexture) {
			_movieTexture.SetActive (false);
		}
		// Nothing in this class sets EndMovie back to false, so it stays true after the first
		// playback.
		_endMovie = true;
	}
}
