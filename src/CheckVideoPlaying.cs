/*
 * Plays a clip on this object's VideoPlayer and routes audio track 0 to a given AudioSource.
 * StartVideo stays true until playback ends, and callers poll it to learn that.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class CheckVideoPlaying : MonoBehaviour {
	private VideoPlayer _myVideo;
	private bool _startVideo;

	public bool StartVideo {
		get {
			return _startVideo;
		}
	}

	public void PlayVideo(VideoClip clip, AudioSource audio) {
		_myVideo = this.GetComponent <VideoPlayer>();
		_myVideo.EnableAudioTrack(0, true);
		_myVideo.SetTargetAudioSource (0, audio);
		_myVideo.enabled = true;
		_startVideo = true;
		_myVideo.clip = clip;
		_myVideo.Play ();
	}

	void Start () {
		_myVideo = this.GetComponent <VideoPlayer>();
	}

	void Update() {
		// Waiting for isPrepared stops a clip that has not started yet from counting as finished.
		if ( _startVideo && _myVideo.isPrepared )
		{
			if (_myVideo.isPlaying) {

			} else if (!_myVideo.isPlaying) {
				Debug.Log ("再生終了");
				_myVideo.Stop ();
				_myVideo.enabled = false;
				_startVideo = false;
			}
		}
	}
}
