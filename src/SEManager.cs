/*
 * Plays a one-shot sound effect chosen by the name of a clip in its serialized list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SEManager : MonoBehaviour {

    [SerializeField]
    private AudioSource _audioSource;

    [SerializeField]
    private List<AudioClip> _clipList = new List<AudioClip>();

    public void playSoundEffect(string clipName) {

        AudioClip clip = getClip(clipName);

        if(clip == null) { return; }

        _audioSource.PlayOneShot(clip);
    }

    private AudioClip getClip(string name) {
        // A linear search returns the first clip whose name matches; an unknown name plays
        // nothing.
        for(int i = 0; i < _clipList.Count; ++i) {
            if(_clipList[i].name == name) {
                return _clipList[i];
            }
        }

        return null;
    }
}
