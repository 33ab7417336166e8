/*
 * Sets the free-mode button from a saved flag. When the flag is set, the button is enabled and its
 * text image is white; otherwise the button is disabled and the text image is tinted with
 * _freeDisableColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleFreeButton : MonoBehaviour
{
    [SerializeField] private Button _button;
    [SerializeField] private Color _freeDisableColor;
    [SerializeField] private Image _freeTextImage;

    private void Awake() {
        bool freeOpen = ES2.Load<bool>(DataKey.DATAKEY_GAME_BASE_INFO  + DataKey.TAG_FREE_OPEN);
        _button.interactable = freeOpen;

        Color nextColor = new Color(1, 1, 1, 1);
        if(!freeOpen) {
            nextColor = _freeDisableColor;
        }

        _freeTextImage.color = nextColor;
    }
}
