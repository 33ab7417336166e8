/*
 * Opens the first ruin door with the _RuinDisk item. Event 1 needs one disk in the bag, and event
 * 5 lists it as the cost. Event 6 plays a movie while swapping the door sprite, then removes the
 * disk and saves an ES2 flag. deleteEvent both disables this handler and leaves the door open, so
 * Awake calling it for a saved flag or a false mode flag restores the opened door on load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ruin1DoorEventHandler : BaseEventHandler 
{

	//---------------
	//-- Field --
	//---------------
	[SerializeField]
	private MovieHandler _moveHandler;
	[SerializeField]
	private MaterialItemInfo _RuinDisk;
	[SerializeField]
	private GameObject _toRuin2;
	[SerializeField]
	private SpriteRenderer _door;
	[SerializeField]
	private Sprite _doorOpen;

	/// <summary>
	/// awakeメソッド
	/// </summary>
	private void Awake()
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode();
		bool door1 = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_RUIN1_DOOR); 
		if (!mode.getMode() || door1)
		{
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
		if (info.EventNumber == 5)
		{
			EventSelectMaterialUpdator.StructSelectMaterial material = new EventSelectMaterialUpdator.StructSelectMaterial();
			material.MaterialName = _RuinDisk.Name + "×1";
			material.Enough = true;
			list.Add(material);
		}
		return list;
	}


	/// <summary>
	///イベント発動できるかどうかのメソッド	
	/// </summary>
	/// <returns>The <see cref="T:System.Boolean"/>.</returns>
	/// <param name="info">イベント情報</param>
	public override bool decisionEvent(EventInfoKeeper info)
	{
		if (info.EventNumber == 1)
		{
			int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_RuinDisk.Name); 
			int numItem = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(itemIndex);
			if (numItem >= 1)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// イベントを実行してもらうコルーチンメソッド
	/// </summary>
	/// <returns> コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	/// <param name="info">イベント情報</param>
	public override IEnumerator executeEvent(EventInfoKeeper info)
	{
		if (info.EventNumber == 6)
		{
			_moveHandler.startMovie();
			// Started by its name string, so renaming openDoorCoroutine breaks this without a
			// compile error; it runs alongside the movie and swaps the sprite one second after it
			// starts.
			StartCoroutine("openDoorCoroutine");
			yield return new WaitUntil(() =>
			{
				return _moveHandler.EndMovie;
			});
			// The disk is removed and the flag saved only after the movie has ended.
			int diskIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_RuinDisk.Name); 
			AllDataAccessor.Instance.getBagHandler().removeItem(diskIndex, 1, true, true);
			ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_RUIN1_DOOR);
		}
		else if (info.EventNumber == 8)
		{
			deleteEvent();
		}
		yield return null;
	}


	//-------------------------
	//-- private void method
	//------------------------

	/// <summary>
	/// 削除するメソッド
	/// </summary>
	private void deleteEvent()
	{
		// Besides disabling this handler, it enables the way to the second ruin, shows the open
		// door and turns off the door's BoxCollider2D.
		this.gameObject.SetActive(false);
		_toRuin2.SetActive(true);
		_door.sprite = _doorOpen;
		_door.GetComponent<BoxCollider2D>().enabled = false;
	}


	/// <summary>
	/// １秒後にドアを開くコルーチンメソッド
	/// </summary>
	/// <returns>コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	private IEnumerator openDoorCoroutine()
	{
		yield return new WaitForSeconds(1);
		_door.sprite = _doorOpen;
	}
}
