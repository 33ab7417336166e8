using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches to a view: shows the objects of _visibleList and hides those of _invisibleList.
/// reverseVisibleObject(true) does the opposite.
/// </summary>
public class VisibleObject : MonoBehaviour
{
	/// <summary>このビューで表示するオブジェクト</summary>
	[SerializeField]
	private List<GameObject> _visibleList = new List<GameObject>();

	/// <summary>このビューで非表示にするオブジェクト</summary>
	[SerializeField]
	private List<GameObject> _invisibleList = new List<GameObject>();

	/// <summary>
	/// このビューに切り替える
	/// </summary>
	public void changeVisibleObject()
	{
		reverseVisibleObject(false);
	}

	/// <summary>
	/// With reverse true the view's objects are hidden and the others shown; with false the view
	/// is shown.
	/// </summary>
	public void reverseVisibleObject(bool reverse)
	{
		setActiveList(_visibleList, !reverse);
		setActiveList(_invisibleList, reverse);
	}

	private void setActiveList(List<GameObject> list, bool active)
	{
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == null)
			{
				continue;
			}
			list[i].SetActive(active);
		}
	}
}
