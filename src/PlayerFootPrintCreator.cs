/*
 * Leaves alternating right and left footprints while the player moves, at most one every 0.23
 * seconds. Each footprint is placed at the player position plus a per-direction offset and is
 * rotated to the facing direction.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class PlayerFootPrintCreator : MonoBehaviour
{
	private static float TIME_SPACE_FOOTPRINT = 0.23f;

	[SerializeField] private GameObject _parent;
	[SerializeField] private GameObject _prefabLeft;
	[SerializeField] private GameObject _prefabRight;
	[SerializeField] private List<Vector3> _rightList;
	[SerializeField] private List<Vector3> _leftList;
	private float _spendTime;
	private bool _right = true;

	public void updateFootPrint(String angle, PlayerMoveState.MoveState moveState)
	{
		_spendTime += Time.deltaTime;
		// Time keeps building while stopped, so the first moving frame after a pause drops a print
		// at once.
		if(_spendTime < TIME_SPACE_FOOTPRINT)
		{
			return;
		}
		if(moveState == PlayerMoveState.MoveState.Stop)
		{
			return;
		}

		createFootPrint(angle, _right);
		_right = !_right;
		_spendTime = 0.0f;
	}

	private void createFootPrint(String angle, bool right)
	{
		var prefab = _prefabLeft;
		if(right)
		{
			prefab = _prefabRight;
		}
		float footAngle = -90.0f;
		var obj = Instantiate(prefab, _parent.transform);
		obj.transform.position = getFootPosition(angle, right, out footAngle);
		obj.transform.SetParent(_parent.transform);
		var playerFootPrint = obj.GetComponent<PlayerFootPrint>();
		playerFootPrint.changeFootAngle(footAngle);
	}

	private Vector3 getFootPosition(String angle, bool right, out float footAngle)
	{
		var angleNames = new String[]
		{
			"RightUp",
			"Up",
			"LeftUp",
			"Left",
			"LeftDown",
			"Down",
			"RightDown"
		};
		// Any name not in the array keeps index 0 and an angle of -90; a match is shifted up by
		// one.
		int index = 0;
		for(var i = 0; i < angleNames.Length; i++)
		{
			if(angle.Equals(angleNames[i]))
			{
				index = i + 1;
				break;
			}
		}

		// For example, "Up" gives index 2 and 0 degrees, and "RightDown" gives index 7 and 225
		// degrees. Both offset lists therefore need at least eight entries.
		footAngle = -90.0f + index * 45.0f;
		var pos = this.transform.localPosition + _parent.transform.localPosition;
		if(right)
		{
			return pos + _rightList[index];
		}
		else
		{
			return pos + _leftList[index];
		}
	}

}
