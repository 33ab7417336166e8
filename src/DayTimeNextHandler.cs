/*
 * Moves the game to the next day. readyTomorrowCoroutine stops the pause timer, rewrites the saved
 * player and item state for the next morning, and waits for an optional window to close. By
 * default it then calls fadeTomorrow, which clears GotoNextState, shows an interstitial and the
 * day eyecatch, changes scene and restarts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DayTimeNextHandler : MonoBehaviour
{

	[SerializeField]
	private SceneFader _sceneFader;

	[SerializeField]
	private PauseTimer _pause;

	private bool _gotoNextState = false;

	public bool GotoNextState
	{
		get { return this._gotoNextState; }
	}

	public IEnumerator readyTomorrowCoroutine(GameObject window, bool bed = false, bool hungry = false, bool fade = true)
	{
		this._gotoNextState = true;
		this._pause.stopTimer ();

		// The save data is rewritten as soon as the window appears; the coroutine resumes only
		// after something else deactivates the window.
		if (window != null) {
			window.SetActive (true);
			this.readyTomorrow (bed, hungry);

			yield return new WaitUntil (() =>
				!window.activeSelf);
		} else {
			this.readyTomorrow (bed, hungry);
		}

		// With fade false, GotoNextState stays true and the timer stays stopped until fadeTomorrow
		// is called elsewhere.
		if (fade) {
			this.fadeTomorrow ();
		}
	}

	public void fadeTomorrow()
	{
		this._gotoNextState = false;
		this.gotoTomorrow ();

		this._pause.startTimer ();
	}

	private void readyTomorrow(bool bed, bool hungry)
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode ();
		string playerInfo = mode.addModeInfo (DataKey.DATAKEY_PLAYER_INFO, mode.getMode());
		string itemInfo = mode.addModeInfo (DataKey.DATAKEY_ITEM_INFO, mode.getMode());

		ES2.Save (false, itemInfo + DataKey.TAG_COOKING_FIRE);
		ES2.Save (new Vector3 (ConstData.INIT_VALUE, ConstData.INIT_VALUE, ConstData.INIT_VALUE), playerInfo + DataKey.TAG_PLAYER_POSITION);
		ES2.Save (string.Empty, playerInfo + DataKey.TAG_PLAYER_SCENE);
		ES2.Save (270f, playerInfo + DataKey.TAG_PLAYER_ANGLE);

		Debug.Log ("readyTomorrow");

		int morning = ConstData.TIME_START_DAY;
		if (bed) {
			morning = ES2.Load<int> (playerInfo + DataKey.TAG_PLAYER_MORNING_FAST);
		} 

		// A loaded fast-morning value of 5 becomes 6, and one above TIME_START_DAY is cut down to
		// it.
		morning = Mathf.Clamp (morning, 6, ConstData.TIME_START_DAY);
		ES2.Save (morning, playerInfo + DataKey.TAG_PLAYER_MORNING);
		AllDataAccessor.Instance.getDayTimer ().gotoNextDay ();

		if (hungry) {
			float val = ES2.Load<float> (playerInfo + DataKey.TAG_PLAYER_HUNGRY);
			// A stored 80 becomes 100 and a stored 120 is kept; the next-day drop is then applied
			// to that value.
			val = val < 100f ? 100f : val;

			ES2.Save (val, playerInfo + DataKey.TAG_PLAYER_HUNGRY);
			AllDataAccessor.Instance.getHungry ().addHungry (ConstData.NEXTDAY_FALL_HUNGRY, false);
		}
	}

	public void gotoTomorrow()
	{
		AdmobManager.Instance.showInterstitial ();
		AllDataAccessor.Instance.getDayEyecatch ().SetActive (true);
		this._sceneFader.changeScene ();
	}
}
