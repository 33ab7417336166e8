/*
 * Handles the blocking rock that needs the _kayaku item. Event 2 fires only when the bag holds at
 * least NUM_KAYAKU of that item, and event 3 lists that cost. Event 4 plays a movie, breaks the
 * rock, takes the items and saves an ES2 flag. On load, Awake breaks the rock and disables this
 * handler when the mode flag is false or that flag is already saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RockBreakEventHandler : BaseEventHandler 
{
	//-------------
	//-- Field --
	//-------------
	[SerializeField]
	private GameObject _rockObject;
	[SerializeField]
	private MovieHandler _moveHandler;
	[SerializeField]
	private MaterialItemInfo _kayaku;
	/// <summary>
	/// One count serves the listed cost, the bag check and the removal, so changing it keeps all
	/// three in step; with 5, five are needed and five removed.
	/// </summary>
	private static int NUM_KAYAKU = 5;

	/// <summary>
	/// awakeメソッド
	/// </summary>
	private void Awake()
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode();
		if (!mode.getMode() || ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROCK_BREAK))
		{
			breakRock();
			deleteEvent();
		}
	}
	/// <summary>
	/// 素材を取得するメソッド
	/// </summary>
	/// <returns>素材リスト</returns>
	/// <param name="info">イベント情報</param>
	public override List<EventSelectMaterialUpdator.StructSelectMaterial> getUseMaterialList(EventInfoKeeper info)
	{
		List<EventSelectMaterialUpdator.StructSelectMaterial> list = new List<EventSelectMaterialUpdator.StructSelectMaterial>();
		if (info.EventNumber == 3)
		{
			EventSelectMaterialUpdator.StructSelectMaterial material = new EventSelectMaterialUpdator.StructSelectMaterial();
			material.MaterialName = _kayaku.Name + "×" + NUM_KAYAKU;
			material.Enough = true; 
			list.Add(material);
		}
		return list;
	}


	/// <summary>
	/// イベント発動できるかどうかのメソッド
	/// </summary>
	/// <returns>The <see cref="T:System.Boolean"/>.</returns>
	/// <param name="info">Info.</param>
	public override bool decisionEvent(EventInfoKeeper info)
	{
		if (info.EventNumber == 2)
		{
			int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_kayaku.Name); 
			int numItem = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(itemIndex);
			if (numItem >= NUM_KAYAKU)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// イベントを実行してもらうコルーチンメソッド
	/// </summary>
	/// <returns>コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	/// <param name="info">イベント情報</param>
	public override IEnumerator executeEvent(EventInfoKeeper info)
	{
		// The rock breaks only after the movie ends, and the flag is saved last, after the items
		// are removed.
		if (info.EventNumber == 4)
		{
			_moveHandler.startMovie();
			yield return new WaitUntil(() =>
			{
				return _moveHandler.EndMovie;
			});
			breakRock();
			int kayakuIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_kayaku.Name); 
			AllDataAccessor.Instance.getBagHandler().removeItem(kayakuIndex, NUM_KAYAKU, false, true);
			ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROCK_BREAK);
		}
		else if (info.EventNumber == 6)
		{
			deleteEvent();
		}
		yield return null;
	}


	//------------------------
	//-- private void method 
	//-----------------------

	/// <summary>
	/// 岩を壊すメソッド
	/// </summary>
	private void breakRock()
	{
		// The object itself stays active; hiding the sprite and disabling the collider removes it
		// from view and ends its collisions.
		_rockObject.GetComponent<SpriteRenderer>().enabled = false;
		_rockObject.GetComponent<Collider2D>().enabled = false;
	}


	/// <summary>
	/// イベント終了後削除するメソッド
	/// </summary>
	private void deleteEvent()
	{
		this.gameObject.SetActive(false);
	}
}
