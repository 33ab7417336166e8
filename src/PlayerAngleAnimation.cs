/*
 * Drives the player's directional walk animation from a facing angle. The angle is also saved
 * under a mode-specific key unless a fade or the next-day transition is running. updatePlayerInfo
 * sets that key and must be called before changePlayerAngle.
 */
using UnityEngine;

public class PlayerAngleAnimation : MonoBehaviour {

	[SerializeField]
	private Animator _animator;

	private float _walkValue;

	private string _oldState = string.Empty;

	private string _playerAngle = "Up";
	public void updatePlayerInfo() {
		ModeGetter modeAdd = AllDataAccessor.Instance.getMode();
		_playerInfo = modeAdd.addModeInfo (DataKey.DATAKEY_PLAYER_INFO, modeAdd.getMode ());
	}
	private string _playerInfo = string.Empty;

	public void changePlayerAngle(float angle, PlayerMoveState.MoveState state) {
		if (!FadeManager.Instance.isFading && !AllDataAccessor.Instance.getNextDay().GotoNextState) {
			ES2.Save<float> (angle, _playerInfo + DataKey.TAG_PLAYER_ANGLE);
		}
		if (state != PlayerMoveState.MoveState.Stop) {
			// At 10 per second, the clamped Walk value goes fully on or off in 0.1 s, which
			// smooths starts and stops.
			_walkValue += 10.0f * Time.deltaTime;
		} else {
			_walkValue -= 10.0f * Time.deltaTime;
		}
		_walkValue = Mathf.Clamp (_walkValue, 0.0f, 1.0f);

		string animationState = getPlayerStateString (angle);
		_animator.SetFloat ("Walk", _walkValue);
		// Play is called only when the state changes, so the current clip is not restarted every
		// frame.
		if (_oldState.Equals (animationState)) {
			return;
		}
		_oldState = animationState;
		_animator.Play (animationState);
	}

	/// <summary>
	/// Returns the direction from the last changePlayerAngle call, or "Up" before any call.
	/// </summary>
	public string getPlayerAngle() {
		return _playerAngle;
	}
	/// <summary>
	/// Each 45° sector is open below and closed above, starting at 22.5°. For example, 100 falls in
	/// (67.5, 112.5] and gives "PlayerUp". Angles at or below 22.5, above 337.5, or outside 0–360
	/// give "Right".
	/// </summary>
	private string getPlayerStateString(float angle) {
		string[] angleStr = { "RightUp", "Up", "LeftUp", "Left", "LeftDown", "Down", "RightDown"};
		float offset = 22.5f;
		float value = 45.0f;
		bool isMatched = false;
		for (int i = 0; i < angleStr.Length; i++) {
			float lowerLimit = offset + (value * i);
			float upperLimit = offset + (value * (i + 1));
			if (lowerLimit < angle && angle <= upperLimit) {
				_playerAngle = angleStr [i];
				isMatched = true;
				break;
			} 
		}
		if (!isMatched) {
			_playerAngle = "Right";
		}
		return "Player" + _playerAngle;
	}
}
