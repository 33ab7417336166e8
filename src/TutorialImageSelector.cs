/*
 * Swaps the assigned Image's sprite to the configured tutorial sprite when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialImageSelector : MonoBehaviour
{
    [SerializeField] private Sprite _tutorialImage;
    [SerializeField] private Image _baseImage;

    public void changeTutorialImage() {
        _baseImage.sprite = _tutorialImage;
    }
}
