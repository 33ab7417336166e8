/*
 * Shows the opening tutorial as four pages. Events 4 to 7 each put one sprite from _tutoImageList
 * in the window and wait until the window is closed. After the last page, the start message and
 * four other tutorial entries are marked true in the ES2 tutorial list and the handler disables
 * itself. Awake disables it at load once the start message entry is true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class StartMessageEventHandler : BaseEventHandler 
{

	//-------------
	//-- Field -
	//-------------
	[SerializeField]
	private GameObject _tutoWindow;
	[SerializeField]
	private Image _tutoImage;
	[SerializeField]
	private List<Sprite> _tutoImageList;


	/// <summary>
	/// awakeメソッド
	/// </summary>
	private void Awake()
	{
		List<bool> stateList = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
		if (stateList[(int)ConstData.TUTORIAL_KIND.START_MESSAGE])
		{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// イベントを実行してもらうメソッド
	/// </summary>
	/// <returns>コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	/// <param name="info">イベント情報</param>
	public override IEnumerator executeEvent(EventInfoKeeper info)
	{
		if (info.EventNumber == 4)
		{
			// _tutoImageList must hold at least four sprites, indices 0 to 3 for events 4 to 7.
			_tutoImage.sprite = _tutoImageList[0];
			_tutoWindow.SetActive(true);
			yield return new WaitUntil(() =>
			{
				return !_tutoWindow.activeSelf;
			});
		}
		if (info.EventNumber == 5)
		{
			_tutoImage.sprite = _tutoImageList[1];
			_tutoWindow.SetActive(true);
			yield return new WaitUntil(() =>
			{
				return !_tutoWindow.activeSelf;
			});
		}
		if (info.EventNumber == 6)
		{
			_tutoImage.sprite = _tutoImageList[2];
			_tutoWindow.SetActive(true);
			yield return new WaitUntil(() =>
			{
				return !_tutoWindow.activeSelf;
			});
		}
		if (info.EventNumber == 7)
		{
			_tutoImage.sprite = _tutoImageList[3];
			_tutoWindow.SetActive(true);
			yield return new WaitUntil(() =>
			{
				return !_tutoWindow.activeSelf;
			});
			endStartTutorial();
			this.gameObject.SetActive(false);
		}
		yield return null;
	}


	/// <summary>
	/// チュートリアルを終了するメソッド
	/// </summary>
	private void endStartTutorial()
	{
		// The list is reloaded and only the five entries set here change, so the other tutorial
		// flags keep their saved values.
		List<bool> stateList = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
		stateList[(int)ConstData.TUTORIAL_KIND.START_MESSAGE] = true;
		stateList[(int)ConstData.TUTORIAL_KIND.SEARCH] = true;
		stateList[(int)ConstData.TUTORIAL_KIND.HUNGRY] = true;
		stateList[(int)ConstData.TUTORIAL_KIND.QUESTION] = true;
		stateList[(int)ConstData.TUTORIAL_KIND.SLEEP] = true;
		ES2.Save<bool>(stateList, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
	}
}
