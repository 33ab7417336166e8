/*
 * Spawns this scene's map items at marker points and rolls each slot once per in-game day. Two
 * saved lists run parallel to _itemList, keyed by mode and scene: the day a slot was last rolled,
 * and whether it is used up, either picked or rolled empty. Awake loads or seeds the lists, and
 * OnEnable spawns items or rerolls. A picked item reports back through updateGetItemData, which
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnMapItemCreator : MonoBehaviour {
	// ドロップ確率込みのアイテム情報構造体
	[System.Serializable]
	private struct StructOnMapItemData {
		[SerializeField]
		private OnMapItemInfo _info;
		[SerializeField]
		private float _dropPercent;
		[SerializeField]
		private GameObject _debugPos;

		public OnMapItemInfo Info {
			get {
				return _info;
			}
		}

		public float DropPercent {
			get {
				return _dropPercent;
			}
		}

		public GameObject DebugPos {
			get {
				return _debugPos;
			}
		}
	}


	// プレハブ
	[SerializeField]
	private GameObject _prefab;
	[SerializeField]
	private GameObject _emptyBottlePrefab;

	// オフマップで表示されるアイテム情報
	[SerializeField]
	private List<StructOnMapItemData> _itemList;

	// デバッグ用のシーン作成かどうか
	[SerializeField]
	private bool _allGizmo;
	[SerializeField]
	private int _editorIndex;

	// Debug用
	[SerializeField]
	private Vector2 _gizmoPos = new Vector3(0, 0, 0);
	// 生成日時
	private List<int> _createDayList = new List<int> ();

	// ゲットを作っていたか確認するリスト
	private List<bool> _getList = new List<bool> ();

	void Awake() {
		// 一度も生成してこないオブジェクトを生成
		ModeGetter modeAdd = AllDataAccessor.Instance.getMode();
		string mode = modeAdd.addModeInfo (DataKey.DATAKEY_ONMAP_ITEM_INFO, modeAdd.getMode ());
		string scene = SceneManager.GetActiveScene().name;
		string keyCreateDay = mode + DataKey.TAG_CREATE_DAY + scene;
		string keyGet = mode + DataKey.TAG_GET + scene;
		bool isCreateKey = false;

		if (ES2.Exists (keyCreateDay)) {
			_createDayList = ES2.LoadList<int> (keyCreateDay);
		} else {
			// Seeding with yesterday's day makes the first OnEnable treat every slot as stale and
			// roll it. Example: on day 3 it stores 2.
			int spendDay = AllDataAccessor.Instance.getDayTimer ().getSpendDay (true) - 1;
			for (int i = 0; i < _itemList.Count; i++) {
				_createDayList.Add (spendDay);
			} 
			isCreateKey = true;
		}

		// Loaded lists are used as saved, so each needs at least _itemList.Count entries.
		if (ES2.Exists (keyGet)) {
			_getList = ES2.LoadList<bool> (keyGet);
		} else {
			for (int i = 0; i < _itemList.Count; i++) {
				_getList.Add (false);
			} 
			isCreateKey = true;
		}

		if (isCreateKey) {
			save ();
		}
	}

	/// <summary>
	/// On the same day, a slot reappears unless it is used up. On a new day the slot rerolls. A
	/// failed roll marks it used up, so it stays empty until the next day.
	/// </summary>
	void OnEnable() {
		// 生成 乱数取得
		int spendDay = AllDataAccessor.Instance.getDayTimer().getSpendDay (true);
		bool isSaveChange = false;
		for (int i = 0; i < _itemList.Count; i++) {
			if (_createDayList [i] >= spendDay) {
				if (!_getList [i]) {
					createItem (_itemList [i].Info, i);	
				}
			} else {
				isSaveChange = true;
				if (isDropItem (_itemList [i].DropPercent)) {
					createItem (_itemList [i].Info, i);
					_createDayList [i] = spendDay;
					_getList [i] = false;
				} else {
					_createDayList [i] = spendDay;
					_getList [i] = true;
				}
			}
		}

		if (isSaveChange) {
			save ();
		}
	}

	/// <summary>
	/// The index is the slot in _itemList that createItem passed to the item.
	/// </summary>
	public void updateGetItemData(int index) {
		_getList [index] = true;
		save ();
	}

	/// <summary>
	/// The percent is clamped to 0..100 and compared with a roll over the same range. 100 always
	/// drops, and 30 drops when the roll is at most 30. A saved debug flag forces a drop.
	/// </summary>
	private bool isDropItem(float per) {
		per = Mathf.Clamp (per, 0.0f, 100.0f);
		float rand =  UnityEngine.Random.Range (0.0f, 100.0f);
		Debug.Log("確率:" + per + " Rand:" + rand);
		bool isFullCreate = ES2.Load<bool> (DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_DEBUG_ITEM_FULL_CREATE);
		if (isFullCreate || per >= rand) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The marker's world position is assigned as the local position. The two coincide only while
	/// this object sits at the origin, unrotated and unscaled.
	/// </summary>
	private void createItem(OnMapItemInfo onMapInfo, int itemIndex) {
		GameObject createPrefab = _prefab;
		if (isEmptyBottle (onMapInfo)) {
			createPrefab = _emptyBottlePrefab;
		}
		GameObject item = Instantiate (createPrefab, transform);
		item.transform.localPosition = _itemList [itemIndex].DebugPos.transform.position;
		item.transform.SetParent (this.transform);
		BaseOnMapItemObject itemObj = item.GetComponent<BaseOnMapItemObject> ();
		if (onMapInfo && itemObj) {
			MaterialItemInfo materialInfo = onMapInfo.GetComponent <MaterialItemInfo> ();
			itemObj.setInitData (materialInfo, onMapInfo.Radius, onMapInfo.OnMapScale);
			// Only the plain item type receives its slot index. Bottles and other subclasses track
			// their own saved flags.
			OnMapItemObject mapObj = item.GetComponent<OnMapItemObject> ();
			if (mapObj) {
				mapObj.OnMapItemIndex = itemIndex; 
			}
		}
	}

	/// <summary>
	/// The keys must be built exactly as in Awake, or the next load will not find them.
	/// </summary>
	private void save() {
		ModeGetter modeAdd = AllDataAccessor.Instance.getMode();
		string mode = modeAdd.addModeInfo (DataKey.DATAKEY_ONMAP_ITEM_INFO, modeAdd.getMode ());
		string scene = SceneManager.GetActiveScene().name;
		string keyCreateDay = mode + DataKey.TAG_CREATE_DAY + scene;
		string keyGet = mode + DataKey.TAG_GET + scene;
		ES2.Save<int> (_createDayList, keyCreateDay);
		ES2.Save<bool> (_getList, keyGet);
	}

	/* デバッグシーン作成用 */
	public int getListCount() {
		return _itemList.Count;
	}

	public Vector2 getUpdatePos(int index) {
		return _itemList[index].DebugPos.transform.position;
	}

	/// <summary>
	/// Matching is done by the localized name of the empty bottle.
	/// </summary>
	private bool isEmptyBottle(OnMapItemInfo mapInfo) {
		MaterialItemInfo materialInfo = mapInfo.GetComponent <MaterialItemInfo> ();
		string itemName = StaticTextManager.Instance.getText (StaticTextKey.CONTAIN_KEY.EMPTY_BOTTLE);
		if (materialInfo.Name.Equals (itemName)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// In the editor, all markers are drawn red when _allGizmo is set. Otherwise a single blue
	/// sphere marks _gizmoPos.
	/// </summary>
	void OnDrawGizmos() {
		if (_allGizmo) {
			for (int i = 0; i < _itemList.Count; i++) {
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(_itemList[i].DebugPos.transform.position, 0.1f); 
			}
		} else {
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(_gizmoPos, 0.1f);
		}
	} 
}
