/*
 * Resizes an image frame to its sprite's pixel size, scaled by the keeper's base width over 256,
 * each time the component is enabled, and resets the keeper's recipe image when disabled. For
 * example, a base width of 128 gives a scale of 0.5, so a 64×32 sprite frame becomes 32×16.
 */
using UnityEngine;

public class FishingImageSizeChanger : MonoBehaviour {

    /// <summary>サイズキーパー</summary>
    [SerializeField]
    RecipeImageSizeKeeper _sizeKeeper;
    /// <summary>イメージ</summary>
    [SerializeField]
    UnityEngine.UI.Image _image;
    /// <summary>変更する場合true</summary>
    [SerializeField]
    bool _isChange = true;

    void OnEnable() {
        if (_isChange) {
            changeFrameSize(_image, _image.sprite);
        }
    }

    void OnDisable() {
        _sizeKeeper.resetRecipeImage();
    }

    /// <summary>サイズ変更</summary>
    void changeFrameSize(UnityEngine.UI.Image frameImage, Sprite mImage) {
        RectTransform frameRect = frameImage.GetComponent<RectTransform>();
        float per = _sizeKeeper.getBaseImageSize().x / 256;
        frameRect.sizeDelta = new Vector2(mImage.rect.width * per, mImage.rect.height * per);
        Debug.Log("size:" + frameRect.sizeDelta + " per:" + per);
    }
}
