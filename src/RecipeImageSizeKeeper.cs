/*
 * Records the recipe image's size at Awake so that resetRecipeImage can undo any later resizing.
 */
using UnityEngine;
using UnityEngine.UI;

//画像の大きさを元に戻す
public class RecipeImageSizeKeeper : MonoBehaviour {

    [SerializeField]
    private Image _recipeImage;

    private Vector2 _baseRectSize;

    void Awake() {
        _baseRectSize = _recipeImage.GetComponent<RectTransform>().sizeDelta;
    }

    public Vector2 getBaseImageSize() {
        return _baseRectSize;
    }

    public void resetRecipeImage() {
        _recipeImage.GetComponent<RectTransform>().sizeDelta = _baseRectSize;
    }
}
