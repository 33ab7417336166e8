/*
 * Destroys this wave's GameObject when called, ending one spawned wave.
 */
using UnityEngine;

public class WaveAnimation : MonoBehaviour {
	 public void endWaveAnimation() {
		DestroyObject (gameObject);
	}
}
