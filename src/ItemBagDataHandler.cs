/*
 * Holds the bag contents for the current mode as a list of ItemSaveInfo, persisted through ES2
 * under a mode-specific key. Loading waits until the active scene is not a title, gallery or
 * ending scene. Every change (add, durability loss, removal, sort) saves the whole list at once.
 * Adding an item also runs recipe discovery. Important items resist removal unless the caller
 * overrides it. Removing an item that has a ChangeItemInfo adds its replacement item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemBagDataHandler : MonoBehaviour {

    /// <summary>
    /// 獲得したアイテム情報ハンドラー
    /// </summary>
    [SerializeField]
    private FindRecipe _findRecipe;

    /// <summary>
    /// 満タンウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject _fullWindow;

    /// <summary>
    /// バッグの中身のリスト
    /// </summary>
    private List<ItemSaveInfo> _itemList = new List<ItemSaveInfo>();

    #region use unity monobehaviour function

    // Use this for initialization
    void Start () {
        StartCoroutine("loadDataCoroutine");
	}

    #endregion

    /// <summary>
    /// Checks the scene name once per frame and loads only after leaving a scene whose name
    /// contains Title, Gallery or Ending. Then it stops.
    /// </summary>
    private IEnumerator loadDataCoroutine()
    {
        //タイトルシーンとギャラリーシーンとエンディングシーンの時はキーの読み込み必要なし
        while (true)
        {
            string sceneName = SceneManager.GetActiveScene().name;
            if (sceneName.Contains("Title") || sceneName.Contains("Gallery") || sceneName.Contains("Ending"))
            {
                yield return null;
            }
            else
            {
                loadData();
                yield break;
            }
        }
    }

    #region getDataFromES2

    /// <summary>
    /// データの読み込み（ES2からの読み込み）
    /// </summary>
    private void loadData()
    {
        ModeGetter getMode = AllDataAccessor.Instance.getMode();
        // The key combines the item data key with the current mode, so each mode has its own bag.
        string itemKey = getMode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, getMode.getMode());

        Debug.Log("bagLoad:" + itemKey);

        if (ES2.Exists(itemKey + DataKey.TAG_ITEM_BAG))
        {

            _itemList = ES2.LoadList<ItemSaveInfo>(itemKey + DataKey.TAG_ITEM_BAG);
        }
        //無かったら作る
        else
        {
            // With no saved bag, the in-memory list is written out. It is empty on the first load.
            ES2.Save(_itemList, itemKey + DataKey.TAG_ITEM_BAG);
        }
    }
    #endregion


 

    /// <summary>
    /// データの再読み込み　Unituyの都合上、OnEnableを使わず、外から呼び出す
    /// </summary>
    public void reloadData()
    {
        // Restarts the same wait-then-load coroutine. Any in-memory changes are replaced by what
        // is saved.
        StartCoroutine("loadDataCoroutine");
    }


    #region public



    /// <summary>
    /// バッグの中のアイテム個数を取得する
    /// </summary>
    public int getBagCount()
    {
        return _itemList.Count;
    }

    /// <summary>
    /// カバンが満タンか調べる
    /// </summary>
    public bool isFull()
    {
        // A bag at or over ConstData.MAX_BAG counts as full.
        if (_itemList.Count >= ConstData.MAX_BAG)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// カバンいっぱいウィンドウを表示する
    /// </summary>
    public void viewFullWindow()
    {
        _fullWindow.SetActive(true);
    }


    /// <summary>
    /// バッグの中身検索
    /// </summary>
    public ItemSaveInfo searchBag(int index)
    {
        // Out-of-range positions give null. ItemPrefabCreator relies on this to treat slots past
        // the bag's end as empty.
        if(index >= _itemList.Count || index < 0)
        {
            return null;
        }

        return _itemList[index];
    }

    /// <summary>
    /// カバンの中の指定アイテムの数を数える
    /// </summary>
    public int getItemNumInBag(int itemIndex)
    {
        int itemNum = 0;

        // Counts entries, not durability: two entries of the same item give 2.
        for (int i = 0; i < getBagCount(); i++)
        {
            if (_itemList[i].ItemIndex == itemIndex)
            {
                itemNum++;
            }
        }

        return itemNum;
    }

    /// <summary>
    /// バッグにアイテムを追加する
    /// </summary>
    /// <param name="index">番号</param>
    /// <param name="durable">親ステータス</param>
    public void addItem(int itemIndex,int durable = 1)
    {
        // A full bag drops the item silently, without showing the full window. Callers check
        // isFull and call viewFullWindow themselves.
        Debug.Log("addItem:" + itemIndex + " durable:" + durable);
        //16以上もったら追加しない
        if(_itemList.Count >= ConstData.MAX_BAG)
        {
            Debug.Log("カバンいっぱい");

            return;
        }

        //新しいアイテム獲得
        StartCoroutine(findNewRecipe(itemIndex));

        //追加処理
        ItemSaveInfo info = new ItemSaveInfo();
        // The recipe coroutine is started before the entry is added. Durability defaults to 1
        // unless the caller passes another value.
        info.ItemIndex = itemIndex;
        info.Durable = durable;

        _itemList.Add(info);

        save();
    }

    /// <summary>
    /// 耐久度を減らす
    /// </summary>
    /// <param name="itemIndex">アイテムインデックス</param>
    /// <param name="indexPlace">位置</param>
    /// <param name="durable">耐久度</param>
    /// <param name="disImportant">削除判定禁止にするかどうか</param>
    public void durableDown(int itemIndex,int indexPlace,int durable, bool disImportant = false)
    {
        // Precondition: indexPlace must be a valid bag position, because it is not range-checked.
        Debug.Log("durableDown:" + itemIndex + " durable:" + durable);

        //重要なアイテムは減らない
        if (!disImportant && isImportant(itemIndex))
        {
            return;
        }

        // Example: Durable 3 lowered by 1 leaves 2 and the entry stays. Lowered by 3 it reaches 0
        // and the entry is removed.
        _itemList[indexPlace].Durable -= durable;

        Debug.Log("placeDura:" + _itemList[indexPlace].Durable + " durable:" + durable);

        if (_itemList[indexPlace].Durable <= 0)
        {
            _itemList.RemoveAt(indexPlace);
        }

        save();
    }

    /// <summary>
    /// バッグの中のアイテムの場所番号と引数で削除する
    /// </summary>
    /// <param name="disImportant">削除判定禁止にするかどうか</param>
    /// <param name="change">装備変更するかどうか</param>
    public void removeItemByPlace(int itemIndex, int placeIndex, bool disImportant = false,bool change = true)
    {
        // itemIndex is used only for the importance check and the replacement item. The entry
        // removed is whatever sits at placeIndex.
        if (_itemList.Count <= 0)
        {
            return;
        }

        //重要なアイテムは消えない
        if (!disImportant && isImportant(itemIndex))
        {
            return;
        }

        _itemList.RemoveAt(placeIndex);

        //装備中だと変更
        if (change)
        {
            // Called after the removal, so the replacement added by changeItem has room in the
            // bag.
            changeItem(itemIndex);
        }

        save();
    }

    /// <summary>
    /// バッグの中のアイテムを引数で削除する
    /// </summary>
    /// <param name="num">削除する個数</param>
    /// <param name="disImportant">削除判定禁止にするかどうか</param>
    /// <param name="change">装備変更するかどうか</param>
    public void removeItem(int itemIndex, int num = 1,bool disImportant = false, bool change = true)
    {
        if (_itemList.Count <= 0)
        {
            return;
        }

        //重要なアイテムは消えない
        if (!disImportant && isImportant(itemIndex))
        {
            return;
        }

        // Each pass removes the first matching entry. If fewer than num matches exist, the extra
        // passes find nothing and remove nothing.
        for (int i = 0; i < num; i++)
        {
            for (int k = 0; k < _itemList.Count; k++)
            {
                if (_itemList[k].ItemIndex == itemIndex)
                {
                    _itemList.RemoveAt(k);

                    //装備中だと変更
                    if (change)
                    {
                        changeItem(itemIndex);
                    }

                    // Stopping right after a removal matters because changeItem may have appended
                    // an entry to the list being scanned.
                    break;
                }
            }
        }

        save();
    }

    /// <summary>
    /// バッグの中のアイテムを全て削除（重要は防ぐ）
    /// </summary>
    public void removeAllBagItems()
    {
        // Walking from the end means removals do not shift entries still to be visited.
        // Replacements appended by changeItem sit past i and are never visited.
        int itemCount = _itemList.Count;

        //後ろから削除していく
        for (int i = itemCount - 1; i >= 0 ; i--)
        {
            int index = _itemList[i].ItemIndex;

            //重要だったら削除しない
            if (isImportant(index))
            {
                continue;
            }

            //削除
            _itemList.RemoveAt(i);

            //装備中のアイテムなら変更
            changeItem(index);
        }

        //保存
        save();
    }
    #endregion

    #region private

    /// <summary>
    /// 新しいレシピが見つかった表示
    /// </summary>
    private IEnumerator findNewRecipe(int itemIndex)
    {
        // The invention key is built from the current mode, like the bag key.
        ModeGetter getMode = AllDataAccessor.Instance.getMode();
        string itemKey = getMode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, getMode.getMode());
        //特定アイテムを持っていたら光るモノに変更
        _findRecipe.updateGetItem(itemIndex);

        //マテリアルアイテムで新たに開示可能なマテリアルアイテムを探し出す
        yield return StartCoroutine(_findRecipe.findRecipe(itemIndex, itemKey + DataKey.TAG_INVENTION));

        //新しく開示できるマテリアル
        List<MaterialItemInfo> invention = new List<MaterialItemInfo>();
        // Copied into a new list before it is handed to viewNewRecipe.
        invention.AddRange(_findRecipe.getUpdateMaterialList());

        //新しい情報表示
        _findRecipe.viewNewRecipe(invention);  
    }

    /// <summary>
    /// ES2に保存
    /// </summary>
    private void save()
    {
        ModeGetter getMode = AllDataAccessor.Instance.getMode();
        // The mode is read on each save, so a save follows the mode that is current at that
        // moment.
        string itemKey = getMode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, getMode.getMode());
        //保存
        ES2.Save(_itemList, itemKey + DataKey.TAG_ITEM_BAG);
    }

    /// <summary>
    /// ソートする
    /// </summary>
    public void sort()
    {
        // Orders by item index, lowest first. For example, indices 5, 2, 9 become 2, 5, 9, and the
        // new order is saved.
        _itemList.Sort((a, b) =>
        {
            return (a.ItemIndex - b.ItemIndex);
        });
        save();
    }

    /// <summary>
    /// 引数アイテムが重要なアイテムかを調べ、返す
    /// </summary>
    private bool isImportant(int itemIndex)
    {
        //引数のアイテムインデックスの取得
        AllItemList allItemList = AllDataAccessor.Instance.getAllItemList();

        //なかったらfalse
        if (allItemList == null)
        {
            // A missing item list, item entry or MaterialItemInfo all count as not important, so
            // the item can be removed.
            return false;
        }

        GameObject material = allItemList.searchItem(itemIndex);
        if (material == null)
        {
            return false;
        }

        MaterialItemInfo info = material.GetComponent<MaterialItemInfo>();
        if (info == null)
        {
            return false;
        }

        return info.Important;
    }

    /// <summary>
    /// 引数アイテムが装備中の場合、アイテムを変更し、現在の装備状態を保存する
    /// </summary>
    private void changeItem(int itemIndex)
    {
        //引数のアイテムインデックスの取得
        AllItemList allItemList = AllDataAccessor.Instance.getAllItemList();

        //なかったら終了
        if (allItemList == null)
        {
            return;
        }

        GameObject material = allItemList.searchItem(itemIndex);
        if (material == null)
        {
            return;
        }

        // Only items carrying a ChangeItemInfo have a replacement. Others return here.
        ChangeItemInfo info = material.GetComponent<ChangeItemInfo>();
        if (info == null)
        {
            return;
        }

        //アイテム変更(半年の命とページの中身が変わる)
        int changeItemNum = allItemList.searchItemIndex(info.ChangeItem.Name);
        // The replacement is found by name and added with durability 1 through addItem. That means
        // it is also refused when the bag is full, and it triggers another save.
        addItem(changeItemNum, 1);

        return;
    }
    #endregion

}
