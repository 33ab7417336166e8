/*
 * Runs a 4 by 4 toggle puzzle over _buttonList, read in row-major order. A clicked button flips
 * itself and its up, down, left and right neighbours. Once every button is on, the door event is
 * told the puzzle is cleared and the window closes. Disabling this component turns every lit
 * button back off, so the next opening starts with all buttons off.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ruin2DoorClearDetector : MonoBehaviour 
{
	//------------------
	//-- Field --
	//-----------------
	[SerializeField]
	private List<Ruin2DoorButton> _buttonList;
	[SerializeField]
	private Ruin2DoorEventHandler _door2Event;
	[SerializeField]
	private GameObject _puzzleWindow;
	private static int NUM_WIDTH_BUTTON = 4;
	private static int NUM_HEIGHT_BUTTON = 4;

	private void OnDisable()
	{
		for (int i = 0; i < _buttonList.Count; i++)
		{
			if (_buttonList[i].State)
			{
				_buttonList[i].reverseButton();
			}
		}
	}


	/// <summary>
	/// 色を変えるメソッド
	/// </summary>
	/// <param name="button">Button.</param>
	public void detectClear(Ruin2DoorButton button)
	{
		int index = getSameButton(button);
		if (index < 0)
		{
			return;
		}
		reverseAdjoinButton(index);
		if (isAllGreen())
		{
			Debug.Log("クリア");
			// clearPuzzle runs before the window is hidden, so Ruin2DoorEventHandler, which waits
			// for the window to close, already sees the cleared flag.
			_door2Event.clearPuzzle();
			_puzzleWindow.SetActive(false);
		}
	}


	/// <summary>
	/// 全く同じボタンを返すメソッド
	/// </summary>
	/// <returns>その番号</returns>
	/// <param name="button">ボタン</param>
	private int getSameButton(Ruin2DoorButton button)
	{
		for (int i = 0; i < _buttonList.Count; i++)
		{
			if (button.Equals(_buttonList[i]))
			{
				return i;
			}
		}
		return -1;
	}


	/// <summary>
	/// 隣接しているボタンをリバースさせるメソッド
	/// </summary>
	/// <param name="index">Index.</param>
	private void reverseAdjoinButton(int index)
	{
		// For index 4 (column 0, row 1), up is 0 and down is 8. Left clamps to 4 itself and right
		// is 5, so the duplicate 4 is skipped and buttons 4, 0, 8 and 5 flip.
		int column = index % NUM_WIDTH_BUTTON;
		int row = index / NUM_WIDTH_BUTTON;

		int upIndex = column + ((row - 1) * NUM_WIDTH_BUTTON);	
		int downIndex = column + ((row + 1) * NUM_WIDTH_BUTTON);
		int leftIndex = (column - 1 < 0 ? 0 : column - 1) + (row * NUM_WIDTH_BUTTON);
		int rightIndex = (column + 1 > NUM_WIDTH_BUTTON -1 ? NUM_WIDTH_BUTTON - 1: column + 1) + (row * NUM_WIDTH_BUTTON);
		List<int> indexList = new List<int>();

		indexList = addIndexList(index, indexList);
		indexList = addIndexList(upIndex, indexList);
		indexList = addIndexList(downIndex, indexList);
		indexList = addIndexList(leftIndex, indexList);
		indexList = addIndexList(rightIndex, indexList);

		for (int i = 0; i < indexList.Count; i++)
		{
			_buttonList[indexList[i]].reverseButton();
		}
	}


	/// <summary>
	/// リストに番号を追加するメソッド
	/// </summary>
	/// <returns>The index list.</returns>
	/// <param name="index">Index.</param>
	/// <param name="indexList">Index list.</param>
	private List<int> addIndexList(int index, List<int> indexList)
	{
		// Drops indices outside the 16-button grid, such as up from row 0 or down from row 3, and
		// skips duplicates so no button flips twice.
		if (index < 0 || index >= NUM_WIDTH_BUTTON * NUM_HEIGHT_BUTTON)
		{
			return indexList;
		}
		for (int i = 0; i < indexList.Count; i++)
		{
			if (index == indexList[i])
			{
				return indexList;
			}
		}
		indexList.Add(index);
		return indexList;
	}


	/// <summary>
	/// 全てのボタンがONかどうかを判定するメソッド
	/// </summary>
	private bool isAllGreen()
	{
		for (int i = 0; i < _buttonList.Count; i++)
		{
			if (!(_buttonList[i].State))
			{
				return false;
			}
		}
		return true;
	}
}
