// Stand-in for the Unity engine (not Unity's code): audio keeps its settings and logs what plays;
// video plays its clip for the clip's length, then stops. Nothing is heard or seen.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		[NonSerialized] bool _playing;
		public bool isPlaying { get { return _playing; } }
		/// <summary>
		/// isPlaying stays true after Play until Stop or Pause, even past the clip's length; in
		/// Unity it turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { _playing = true; Debug.Log("[sound] play " + (clip != null ? clip.name : "(none)") + " on " + gameObject.name); }
		public void PlayOneShot(AudioClip c) { Debug.Log("[sound] play " + (c != null ? c.name : "(none)") + " on " + gameObject.name); }
		public void Stop() { _playing = false; }
		public void Pause() { _playing = false; }
		public void UnPause() { _playing = true; }
	}
}

namespace UnityEngine.Video
{
	public class VideoClip : Object
	{
		public double length = 1;
		public VideoClip() { }
		public VideoClip(string name, double length) { this.name = name; this.length = length; }
	}

	public class VideoPlayer : Behaviour
	{
		public VideoClip clip;
		public bool playOnAwake;
		public bool isLooping;
		[NonSerialized] double _time;
		[NonSerialized] bool _playing;
		[NonSerialized] bool _prepared;
		public bool isPlaying { get { return _playing; } }
		public bool isPrepared { get { return _prepared; } }
		public double time { get { return _time; } }
		public event Action<VideoPlayer> loopPointReached;

		public void Play()
		{
			_time = 0;
			_playing = clip != null;
			_prepared = true;
			Debug.Log("[video] play " + (clip != null ? clip.name : "(none)"));
			if (_playing) { StartRunner(); }
		}
		public void Stop() { _playing = false; _time = 0; }
		public void Pause() { _playing = false; }
		public void EnableAudioTrack(ushort track, bool enabled) { }
		public void SetTargetAudioSource(ushort track, AudioSource source) { }

		void StartRunner()
		{
			var runner = gameObject.GetComponent<VideoRunner>() ?? gameObject.AddComponent<VideoRunner>();
			runner.player = this;
		}

		internal void Advance(float dt)
		{
			if (!_playing || !enabled) { return; }
			_time += dt;
			// isLooping is ignored here: playback always stops at the end, whereas Unity restarts
			// a looping video.
			if (_time >= clip.length)
			{
				_playing = false;
				Debug.Log("[video] end " + clip.name);
				if (loopPointReached != null) { loopPointReached(this); }
			}
		}
	}

	/// <summary>Advances a playing video each frame.</summary>
	internal class VideoRunner : MonoBehaviour
	{
		internal VideoPlayer player;
		void Update() { if (player != null) { player.Advance(Time.deltaTime); } }
	}
}
