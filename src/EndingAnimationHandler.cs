/*
 * The finish hook for the ending runs the visible-object switch first and the event button second.
 */
using UnityEngine;

public class EndingAnimationHandler : MonoBehaviour {

	[SerializeField]
	private VisibleObject _visible;

	[SerializeField]
	private EventPlayerButton _playerButton;

	//最後のセリフが終わったとき
	public void endEndingAnimation() {
		//エンディング演出を終了(黒背景)
		_visible.changeVisibleObject ();
		//ゲーム終了
		_playerButton.clickEventButton ();
	}
}
