/*
 * Ends the surprise through the animal handler with both flags true, which gives the Down escape
 * facing left.
 */
using UnityEngine;

public class AnimalCharacterAnimationHandler : MonoBehaviour {

    /// <summary>
    /// アニマルハンドラ
    /// </summary>
    [SerializeField]
    private AnimalCharacterHandler _animalHandler;

	/// <summary>
    /// びっくりアニメーションが終わったら
    /// </summary>
	public void endSurprise()
    {
        _animalHandler.endSurprise(true, true);
    }
}
