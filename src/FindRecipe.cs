/*
 * Tracks which items the player has obtained and which recipes have been discovered, in ES2 save
 * lists keyed per game mode, and announces newly discovered recipes. Start makes sure both lists
 * exist, and updateGetItem flags an item as obtained in the mode list and in a shared library
 * list. findRecipe, run as a coroutine, marks every undiscovered recipe whose materials have all
 * been obtained and collects the finished items. A caller reads these with getUpdateMaterialList
 * and passes them to viewNewRecipe, which shows them one by one in a window while a pause timer is
 * stopped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FindRecipe : MonoBehaviour {

    //書いてあるレシピ帳
    [SerializeField]
    private RecipeList _recipe;

    [SerializeField]
    private GameObject _recipeWindow;

    [SerializeField]
    private ItemInfoKeeper _itemKeeper;

    [SerializeField]
    private GameObject _inventTuto;

    //新しく作れるようになったレシピの素材図
    private List<MaterialItemInfo> _updateList = new List<MaterialItemInfo>();

    //初期化
    void Start() {

        //ES2初期化
        ModeGetter modeGet = AllDataAccessor.Instance.getMode();
        // Mode-specific key prefix; the item and recipe lists append their tags to it.
        string key = modeGet.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGet.getMode());
        AllItemList itemList = AllDataAccessor.Instance.getAllItemList();

        //1-1なら初期データがないので作る
        initSaveList(itemList.getItemCount(), key + DataKey.TAG_ITEM_GET);
        initSaveList(_recipe.getRecipeCount(), key + DataKey.TAG_INVENTION);
    }

    private void initSaveList(int count, string key) {
        List<bool> saveList = ES2.LoadList<bool>(key);
        // A list is created, all false with one entry per item or recipe, only when the loaded one
        // is empty. An existing list is kept even if its length differs from count.
        if (saveList.Count <= 0) {
            //サイズを入れる
            saveList = Enumerable.Range(0, count).Select(x => false).ToList();
            ES2.Save(saveList, key);
        }
    }

    //アイテムを入手した時に1-1からの図鑑なら更新
    public void updateGetItem(int itemIndex) {

        ModeGetter modeGet = AllDataAccessor.Instance.getMode();
        string key = modeGet.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGet.getMode());

        List<bool> getList = ES2.LoadList<bool>(key + DataKey.TAG_ITEM_GET);
        List<bool> getListLibrary = ES2.LoadList<bool>(DataKey.DATAKEY_ITEM_INFO + DataKey.TAG_ITEM_GET_LIBRARY);

        // An empty item list is rebuilt together with the recipe list, then reloaded so itemIndex
        // can be read from it.
        if (getList.Count <= 0) {
            //サイズを入れる
            AllItemList itemList = AllDataAccessor.Instance.getAllItemList();
            initSaveList(itemList.getItemCount(), key + DataKey.TAG_ITEM_GET);
            initSaveList(_recipe.getRecipeCount(), key + DataKey.TAG_INVENTION);

            getList = ES2.LoadList<bool>(key + DataKey.TAG_ITEM_GET);
        }

        Debug.Log("itemIndex:" + itemIndex + " getList" + getList[itemIndex] + " libList" + getListLibrary[itemIndex]);

        //要素がtrueになっていたらスルー
        if (getList[itemIndex]) { return; }

        // Only a first acquisition writes; for an item already flagged, the method returns early
        // and the library list is not saved either.
        getList[itemIndex] = true;
        getListLibrary[itemIndex] = true;

        ES2.Save(getList, key + DataKey.TAG_ITEM_GET);
        ES2.Save(getListLibrary, DataKey.DATAKEY_ITEM_INFO + DataKey.TAG_ITEM_GET_LIBRARY);
    }

    public List<MaterialItemInfo> getUpdateMaterialList() {
        return _updateList;
    }

    //そのアイテムを使ってレシピを作成できるか調べる
    public IEnumerator findRecipe(int itemIndex, string key) {

        //現在持ってるアイテムの種類をずべて取得
        ModeGetter modeGet = AllDataAccessor.Instance.getMode();
        string itemKey = modeGet.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGet.getMode());
        // Discovery is judged from items ever obtained, not from the quantities currently held;
        // key names the recipe discovery list.
        List<bool> getList = ES2.LoadList<bool>(itemKey + DataKey.TAG_ITEM_GET);

        //変更リストをクリアにして作る
        _updateList.Clear();

        //レシピリストの中に未作成のものがあるかどうか
        List<bool> recipeList = ES2.LoadList<bool>(key);

        // Discovered entries are skipped, so a recipe is reported once and stays marked after the
        // save below.
        for (int i = 0; i < recipeList.Count; ++i) {
            //作成済みだったら飛ばす
            if (recipeList[i] == true) { continue; }

            //レシピの取得
            RecipeList.StructRecipe? recipe = _recipe.getRecipe(i);
            if (!recipe.HasValue) { continue; }
            
            //作成できるか調べる
            if(isMade(recipe.Value, getList)) {
                recipeList[i] = true;
                _updateList.Add(recipe.Value.Complete);
                Debug.Log("update[" + i + "] = " + recipe.Value.Complete.Name);
            }

            // Yields at i = 0, 3, 6 and so on, spreading the scan over several frames.
            if((i % 3) == 0) {
                yield return null;
            }
        }

        //記録するかどうか決めてセーブする
        if (_updateList.Count > 0) {
            // The list is written back only when something new was found.
            ES2.Save(recipeList, key);
        }

    }

    //レシピリストが作れるかどうかを検索
    private bool isMade(RecipeList.StructRecipe recipe, List<bool> getList) {
        AllItemList itemList = AllDataAccessor.Instance.getAllItemList();

        //持ってるか調べる
        for (int i = 0, max_i = recipe.getMaterialCount(); i < max_i; ++i) {
            //それぞれの素材を取り出す
            RecipeList.StructRecipeMaterial? material = recipe.getMaterial(i);

            //素材のIndexを入手
            int materialIndex = itemList.searchItemIndex(material.Value.Material.Name);
            // A material that searchItemIndex maps to -999 makes the recipe unmakeable, as does
            // any material not yet obtained; a recipe with no materials counts as makeable.
            if (materialIndex == -999) {
                return false;
            } else if (getList[materialIndex] == false) {
                //入手してないものは作れないので終了
                return false;
            }
        }

        return true;
    }

    public void viewNewRecipe(List<MaterialItemInfo> list) {
        // An empty list returns without touching the pause timer.
        if (list.Count <= 0) { return; }

        list = removeSameRecipe(list);

        StartCoroutine(viewRecipeCoroutine(list));
    }

    /// <summary>
    /// Works on a copy, so the caller's list is untouched, and keeps the first item of each name.
    /// After each removal, i is set to -1 so the scan restarts at 0: [A, B, A, B] becomes [A, B, B]
    /// and then [A, B].
    /// </summary>
    private List<MaterialItemInfo> removeSameRecipe(List<MaterialItemInfo> list) {
        List<MaterialItemInfo> returnList = new List<MaterialItemInfo>(list);

        for(int i = 0; i < returnList.Count; ++i) {
            for(int j = i+1; j < returnList.Count; ++j) {
                if(returnList[i].Name.Equals(returnList[j].Name)) {
                    returnList.RemoveAt(j);
                    i = -1;
                    break;
                }
            }
        }

        return returnList;
    }

    private IEnumerator viewRecipeCoroutine(List<MaterialItemInfo> list) {
        int count = 0;

        PauseTimer pause = _recipeWindow.GetComponent<PauseTimer>();
        pause.stopTimer();

        // Each item is shown by setting it on the keeper and activating the window, then waiting
        // until something else deactivates the window before moving on.
        while(true) {
            _itemKeeper.ItemInfo = list[count];
            _recipeWindow.SetActive(true);
            yield return new WaitUntil(()=>!_recipeWindow.activeSelf);

            if(list.Count > (count+1)) {
                count++;
            } else {
                // インベントリーのチュートリアル表示
                var tutorialFinishs = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
                // After the last item, the invention tutorial is shown only while its saved flag
                // is false; the flag is then set and saved so it appears once.
                if (!tutorialFinishs[(int)ConstData.TUTORIAL_KIND.INVENTION]) {
                    _inventTuto.SetActive(true);
                    tutorialFinishs[(int)ConstData.TUTORIAL_KIND.INVENTION] = true;
                    ES2.Save(tutorialFinishs, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
                }

                break;
            }
        }

        // The timer resumes only after every window has closed and the tutorial check is done.
        pause.startTimer();
    }
}
