/*
 * Swaps one empty bottle for one water at the spring. Event 1 fires only when the bag holds an
 * empty bottle, and event 4 removes one bottle and adds one water. There is no Awake check, so
 * this handler stays active for repeated fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpringWaterEventHandler : BaseEventHandler 
{

	//----------------
	//-- Field --
	//----------------
	[SerializeField]
	private MaterialItemInfo _emptyBottle;
	[SerializeField]
	private MaterialItemInfo _water;


	/// <summary>
	/// イベント発動できるかどうかのメソッド
	/// </summary>
	/// <returns>The <see cref="T:System.Boolean"/>.</returns>
	/// <param name="info">Info.</param>
	public override bool decisionEvent(EventInfoKeeper info)
	{
		if (info.EventNumber == 1)
		{
 		    int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_emptyBottle.Name); 
            int numItem = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(itemIndex);
			if (numItem > 0)
            {
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// イベントを実行するメソッド
	/// </summary>
	/// <returns>コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	/// <param name="info">イベント情報</param>
	public override IEnumerator executeEvent(EventInfoKeeper info)
	{
		if (info.EventNumber == 4)
		{
		    // Both indices are looked up by item name, so the two MaterialItemInfo names must
		    // match entries in the full item list.
		    int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_emptyBottle.Name); 
			int waterIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_water.Name);
			ItemBagDataHandler bag = AllDataAccessor.Instance.getBagHandler();
			bag.removeItem(itemIndex, 1, true, true);
			bag.addItem(waterIndex, 1);
		}
		yield return null;
	}
}
