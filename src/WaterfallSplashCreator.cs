/*
 * Spawns a random splash prefab at this object's position every 0.5 to 1.0 seconds. A new interval
 * is drawn after each spawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterfallSplashCreator : MonoBehaviour {
	[SerializeField]
	private List<GameObject> _splashList;

	private float _spendTime;
	[SerializeField]
	private float _time = 0.5f;
	void Awake () {
		_time = Random.Range(0.5f, 1.0f);
		// A random starting elapsed time keeps several creators from spawning their splashes in
		// sync.
		_spendTime = Random.Range(0.0f, _time);
	}
	
	// Update is called once per frame
	void Update () {
		_spendTime += Time.deltaTime;
		if (_spendTime >= _time) {
			createSplash ();
			_spendTime = 0.0f;
			_time = Random.Range (0.5f, 1.0f);
		}
	}

	void createSplash() {
		int rand = Random.Range (0, _splashList.Count);
		GameObject splash = Instantiate (_splashList[rand], transform);
		splash.transform.SetParent (this.transform);
		splash.transform.localPosition = Vector3.zero;
	}
}
