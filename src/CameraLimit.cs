/*
 * Keeps the camera following the player while holding its view inside the map sprite's bounds. It
 * finds the objects named "Player" and "MapImage" in the scene. Until both are found, the camera
 * sits at a fixed local position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraLimit : MonoBehaviour {
	private GameObject _player;
	private SpriteRenderer _mapImage;
	private Camera _camera;
	[SerializeField]
	private Vector3 _initPos;

	void Awake() {
		_camera = GetComponent<Camera> ();
		getPlayerAndMap ();
		Debug.Log ("CameraLimitAwake");
	}

	void Update () {
		// Unity treats destroyed objects as false, so the lookup also repeats after the player or
		// the map is replaced, for example on a scene change.
		if (!_player || !_mapImage) {
			getPlayerAndMap ();
			transform.localPosition = _initPos;
		} else {
			Vector3 pos = limitCameraPosition (_player.transform.position);
			transform.position = new Vector3 (pos.x, pos.y, transform.position.z);
		}
	}

	private void getPlayerAndMap() {
		GameObject player = GameObject.Find ("Player");
		if (player != null) {
			_player = player;
		}
		GameObject mapObject = GameObject.Find ("MapImage");
		if (mapObject != null) {
			_mapImage = mapObject.GetComponent<SpriteRenderer> ();
		}
	}

	/// <summary>
	/// The allowed range is half of the map size minus the view size, symmetric about the world
	/// origin. Example: a map 20 wide and a view 10 wide give x in [-5, 5], so a player at x = 7
	/// maps to 5.
	/// </summary>
	private Vector3 limitCameraPosition(Vector3 pos) {
		Vector3 outPos = pos;
		Vector2 display = Display.Instance.getWorldSize ();
		Vector2 mapSize = _mapImage.bounds.size;
		Vector2 power = Display.Instance.getDisplayScales ();
		// Only the axis with the larger display scale is reduced by the camera's viewport
		// fraction.
		if (power.x > power.y) {
			display.x *= _camera.rect.xMax - _camera.rect.xMin;
		} else {
			display.y *= _camera.rect.yMax - _camera.rect.yMin;
		}
		float posX = (mapSize.x - display.x) / 2.0f;
		float posY = (mapSize.y - display.y) / 2.0f;
		if (posX < pos.x) {
			outPos.x = posX;
		} else if (-posX > pos.x) {
			outPos.x = -posX;
		}
		if (posY < pos.y) {
			outPos.y = posY;
		} else if (-posY > pos.y) {
			outPos.y = -posY;
		}
		return outPos;
	}
}
