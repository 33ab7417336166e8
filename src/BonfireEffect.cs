/*
 * Keeps a UI image over a world-space bonfire. The image is semi-transparent only when the
 * cooking-fire flag saved for the current mode is set; otherwise it is fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonfireEffect : MonoBehaviour {

    [SerializeField]
    private GameObject _bonfire;
    [SerializeField]
    private Image _bonfireEffect;

    private Camera _mainCamera;

    [SerializeField]
    private float COLOR_ALFA = 0.40392157f;

    private void Start() {
        _mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        fire();
    }

    private void Update() {
        // The image stops following while a fade is running and has not yet reached its maximum.
        if (FadeManager.Instance.isFading && !FadeManager.Instance.isFadeMax) {
            return;
        }
        Vector3 pos = _mainCamera.WorldToScreenPoint(_bonfire.transform.position);
        // Screen y is raised by one pixel.
        pos.y++;
        _bonfireEffect.transform.position = pos;
    }

    public void fire() {
        var modeGetter = AllDataAccessor.Instance.getMode();
        string itemKey = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());

        Color col = _bonfireEffect.color;
        bool isFire = ES2.Load<bool>(itemKey + DataKey.TAG_COOKING_FIRE);
        Debug.Log("bonfire:" + isFire);
        if (!isFire) {
            col.a = 0f;
            _bonfireEffect.color = col;
            return;
        }
        // Only the alpha changes, so the image keeps its own colour.
        col.a = COLOR_ALFA;
        _bonfireEffect.color = col;
    }
}
