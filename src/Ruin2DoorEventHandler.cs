/*
 * Controls the second ruin door. Event 2 opens the puzzle window and waits for it to close, event
 * 4 plays the door animation behind a guard object and saves an ES2 flag, and event 6 removes the
 * event. Ruin2DoorClearDetector sets _puzzleClear through clearPuzzle, and
 * Ruin2DoorAnimationHandler ends the animation wait through endAnimation. Awake calls deleteEvent
 * when the mode flag is false or the door flag is saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ruin2DoorEventHandler : BaseEventHandler 
{
	//----------------
	//-- Field --
	//----------------
	[SerializeField]
	private GameObject _toRuin3;
	[SerializeField]
	private GameObject _puzzleWindow;
	[SerializeField]
	private Animator _doorAnimation;
	[SerializeField]
	private SpriteRenderer _doorImage;
	[SerializeField]
	private Sprite _doorClearImage;
	[SerializeField]
	private GameObject _gurd;
	private bool _puzzleClear;
	private bool _animationNow;
    private EventEndState _eventState;


	/// <summary>
	/// awakeメソッド
	/// </summary>
	private void Awake()
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode();
		bool door2 = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_RUIN2_DOOR); 
		if (!mode.getMode() || door2)
		{
			deleteEvent();
		}
	}


	/// <summary>
	/// イベント別に実行後の状態を返すメソッド
	/// </summary>
	/// <returns>実行後の状態</returns>
	/// <param name="info">イベント情報</param>
	public override EventEndState getExecuteEndAfterState(EventInfoKeeper info)
	{
		return _eventState;
	}


	/// <summary>
	/// イベントを実行してもらうメソッド
	/// </summary>
	/// <returns>コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	/// <param name="info">イベント情報</param>
	public override IEnumerator executeEvent(EventInfoKeeper info)
	{
		// Reset on each run; only an uncleared puzzle in event 2 changes it to EVENT_NO.
		_eventState = EventEndState.EVENT_YES;
		if (info.EventNumber == 2)
		{
			_puzzleWindow.SetActive(true);
			Debug.Log("パズルウィンドウ");
			yield return new WaitUntil(() =>
			{
				return !_puzzleWindow.activeSelf;
			});
			Debug.Log("クリア:" + _puzzleClear);
            if (!_puzzleClear)
            {
                _eventState = EventEndState.EVENT_NO;
            }
            else
            {
                changeDoorImage();
            }
		}
		else if (info.EventNumber == 4)
		{
			_gurd.SetActive(true);
			// Set before Play so the wait below holds until endAnimation clears it.
			_animationNow = true;
			_doorAnimation.Play("Ruin2DoorAnimation");
			yield return new WaitUntil(() =>
			{
				return !_animationNow;
			});
			_gurd.SetActive(false);
			ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_RUIN2_DOOR);
		}
		else if (info.EventNumber == 6)
		{
			deleteEvent();
		}
		yield return null;
	}

	//-----------------
	//-- private method
	//-----------------

	/// <summary>
	/// 削除するメソッド
	/// </summary>
	private void deleteEvent()
	{
		// Also enables the way to the third ruin and hides the door animation object.
		this.gameObject.SetActive(false);
		_toRuin3.SetActive(true);
		_doorAnimation.gameObject.SetActive(false);
	}


	/// <summary>
	/// 扉の画像を変更するメソッド
	/// </summary>
	private void changeDoorImage()
	{
		SpriteRenderer render = _doorImage.GetComponent<SpriteRenderer>();
		render.sprite = _doorClearImage;
        Debug.Log("画像変更");
	}


	/// <summary>
	/// パズルをクリア時に呼び出すメソッド
	/// </summary>
	public void clearPuzzle()
	{
		_puzzleClear = true;
	}


	/// <summary>
	/// アニメーションが終わった時に呼び出すメソッド
	/// </summary>
	public void endAnimation()
	{
		_animationNow = false;
	}
}
