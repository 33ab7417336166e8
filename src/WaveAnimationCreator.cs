/*
 * Spawns a random wave prefab as a child at this object's origin every _createSec seconds. Each
 * wave's Animator gets its Speed parameter and is started on the WaveAnimation state.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveAnimationCreator : MonoBehaviour {
	[SerializeField]
	private List<GameObject> _waveList;
	[SerializeField]
	private Vector3 _goal;
	[SerializeField]
	private float _moveSpeed;
	[SerializeField]
	private float _createSec;


	private float _spendTime;
	void Awake () {
		// Starting elapsed time at the interval makes the first wave appear on the first Update.
		// An interval of 0 spawns a wave every frame.
		_spendTime = _createSec;
	}
	
	// Update is called once per frame
	void Update () {
		_spendTime += Time.deltaTime;
		if (_spendTime >= _createSec) {
			_spendTime = 0.0f;
			createWave ();
		} 
	}

	void createWave() {
		int rand = Random.Range (0, _waveList.Count);
		GameObject wave = Instantiate (_waveList[rand], transform);
		wave.transform.localPosition = Vector3.zero;
		wave.transform.SetParent (this.transform);
		Animator anim = wave.GetComponent<Animator> ();
		// The Speed parameter is set before the animation starts, so the new wave runs at that
		// speed from its first frame.
		anim.SetFloat("Speed", _moveSpeed);
		anim.SetTrigger ("WaveAnimation");
		anim.Play ("WaveAnimation");
	}
}
