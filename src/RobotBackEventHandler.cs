/*
 * Drives the robot repair chain, where each event number decides whether a step may fire, what
 * materials it shows and what it does. A parts panel records the chosen part through selectParts,
 * which gates events 3 to 5. Events 9 and 14 take out or put back the engine, and event 21 uses
 * ten oil flowers; each stores an ES2 flag that events 6, 16 and 24 read back. Event 30 plays a
 * movie, saves the clear name and player position, starts the PauseTimer and changes scene.
 * executeEvent leaves its outcome in _eventState for getExecuteEndAfterState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RobotBackEventHandler : BaseEventHandler 
{
	//------------
	//-- Field --
	//------------
	[SerializeField]
	private MaterialItemInfo _engineItem;
	[SerializeField]
	private MaterialItemInfo _oilFlower;
	[SerializeField]
	private GameObject _robotHandleWindow;
	[SerializeField]
	private MovieHandler _movieHandler;
	[SerializeField]
	private SceneFader _sceneFader;
	[SerializeField]
	private GameObject _dontDestory;
	[SerializeField]
	private GameObject _frontEvent;
	/// <summary>
	/// Empty until the panel calls selectParts; decisionEvent compares it with the exact strings
	/// "Engine", "Tank" and "Power".
	/// </summary>
	private string _selectParts = string.Empty;
	private EventEndState _eventState;



	/// <summary>
	/// awakeメソッド
	/// </summary>
	private void Awake()
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode();
		// When the mode flag is false, both the front event object and this handler are destroyed.
		if (!mode.getMode())
		{
			Destroy(_frontEvent);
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
		// Enough is set true without checking the bag; the counts shown, 1 engine and 10 oil
		// flowers, match what events 14 and 21 remove.
		if (info.EventNumber == 13)
		{
			EventSelectMaterialUpdator.StructSelectMaterial material = new EventSelectMaterialUpdator.StructSelectMaterial();
			material.MaterialName = _engineItem.Name + "×1";
			material.Enough = true;
			list.Add(material);
		}
		if (info.EventNumber == 20)
		{
			EventSelectMaterialUpdator.StructSelectMaterial material = new EventSelectMaterialUpdator.StructSelectMaterial();
			material.MaterialName = _oilFlower.Name + "×10";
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
        ItemBagDataHandler bag = AllDataAccessor.Instance.getBagHandler();
		// Events 3 to 5 succeed only for the part picked in the panel during event 2.
		if (info.EventNumber == 3 && _selectParts.Equals("Engine"))
		{
			return true;
		}
		if (info.EventNumber == 4 && _selectParts.Equals("Tank"))
		{
			return true;
		}
		if (info.EventNumber == 5 && _selectParts.Equals("Power"))
		{
			return true;
		}
		if (info.EventNumber == 6)
		{
			return ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENGINE);
		}
		// Event 12 needs at least one engine in the bag, while event 19 needs ten oil flowers, so
		// 9 flowers gives false.
		if (info.EventNumber == 12)
		{
			int index = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_engineItem.Name);
			int itemNum = bag.getItemNumInBag(index);
			if (itemNum > 0)
			{
				return true;
			}
		}
		if (info.EventNumber == 16)
		{
			return ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_FUEL);
		}
		if (info.EventNumber == 19)
		{
			int index = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_oilFlower.Name);
			int itemNum = bag.getItemNumInBag(index);
			if (itemNum >= 10)
			{
				return true;
			}
		}
		// Event 24 requires both the engine and fuel flags to be saved as true.
		if (info.EventNumber == 24)
		{
			bool fuel = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_FUEL);
			bool engine = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENGINE);
			return engine && fuel;
		}
		return false;
	}


	/// <summary>
	/// イベント別状態を取得するメソッド
	/// </summary>
	/// <returns>イベント別状態enum</returns>
	/// <param name="info">イベント情報</param>
	public override EventEndState getExecuteEndAfterState(EventInfoKeeper info)
	{
		// Ignores info and returns what the last executeEvent left, so it is meaningful only after
		// that coroutine finishes.
		return _eventState;
	}


	/// <summary>
	/// イベントを実行するメソッド
	/// </summary>
	/// <returns>コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	/// <param name="info">イベント情報</param>
	public override IEnumerator executeEvent(EventInfoKeeper info)
	{
		ItemBagDataHandler bag = AllDataAccessor.Instance.getBagHandler();
		// Reset to EVENT_YES on every run; only a full bag in event 9 turns it to EVENT_NO.
		_eventState = EventEndState.EVENT_YES;
		if (info.EventNumber == 2)
		{
			// Clearing the selection first keeps a part chosen in an earlier opening of the panel
			// from passing events 3 to 5.
			_selectParts = string.Empty;
			_robotHandleWindow.SetActive(true);
			yield return new WaitUntil(() =>
			{
				return !_robotHandleWindow.activeSelf;
			});
		}
		if (info.EventNumber == 9)
		{
			// With a full bag the engine flag is untouched, no item is added and the coroutine
			// ends at once.
			if (bag.isFull())
			{
				_eventState = EventEndState.EVENT_NO;
				yield break;
			}
			ES2.Save<bool>(false, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENGINE);
			int index = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_engineItem.Name);
			bag.addItem(index, 1);
		}
		if (info.EventNumber == 14)
		{
			ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_ENGINE);
			int index = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_engineItem.Name);
			bag.removeItem(index, 1, true, true);
		}
		if (info.EventNumber == 21)
		{
			ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_ROBOT_FUEL);
			int index = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_oilFlower.Name);
			bag.removeItem(index, 10, false, true);
		}
		if (info.EventNumber == 30)
		{
			_movieHandler.startMovie();
			yield return new WaitUntil(() =>
			{
				return _movieHandler.EndMovie;
			});
			ES2.Save<string>("Robot", DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_CLEAR_NAME);
		    ModeGetter mode = AllDataAccessor.Instance.getMode();
			// The player position is saved under a key built from the mode flag, so each mode
			// keeps its own saved position.
			string pInfo = mode.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, mode.getMode());
			Vector3 pos = GameObject.Find("Player").transform.position;
			ES2.Save<Vector3>(pos, pInfo + DataKey.TAG_PLAYER_POSITION);
			this.GetComponent<PauseTimer>().startTimer();
			_sceneFader.changeScene();
			// Waits until FadeManager reports a fade in progress, not until the fade completes.
			yield return new WaitUntil(() =>
			{
				return FadeManager.Instance.isFading;
			});
		}
		yield return null;
	}


	/// <summary>
	/// パネルで選択したパーツを記録するメソッド(UIで指定)
	/// </summary>
	/// <param name="part">Part.</param>
	public void selectParts(string part)
	{
		_selectParts = part;
	}


	//--------------
	//-- Method -
	//--------------

	/// <summary>
	/// イベント終了後削除するメソッド
	/// </summary>
	private void deleteEvent()
	{
		GameObject.DestroyObject(this.gameObject);
	}
}
