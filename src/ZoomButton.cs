/*
 * Toggles the main camera's orthographic size between 5 and 8 on each click.
 */
using UnityEngine;

public class ZoomButton : MonoBehaviour {
    private float SIZE_ZOOM_CAMERA = 5.0f;
    private float SIZE_OUT_CAMERA = 8.0f;

    private float _cameraSize;
    private float _nextSize;

    [SerializeField] private Camera _mainCamera;

    private bool _zoom = true;

    /// <summary>
    /// Awake leaves the camera untouched, so it keeps its scene size until the first click. Because
    /// _zoom starts true, that first click switches it to 8.
    /// </summary>
    private void Awake() {
        _cameraSize = SIZE_ZOOM_CAMERA;
        _nextSize = SIZE_ZOOM_CAMERA;
    }

    public void clickZoomButton() {
        _zoom = !_zoom;

        if(_zoom) {
            _nextSize = SIZE_ZOOM_CAMERA;
        }
        else {
            _nextSize = SIZE_OUT_CAMERA;
        }

        _cameraSize = _nextSize;
        _mainCamera.orthographicSize = _cameraSize;
    }
}
