/*
 * Handles the cooking pot bonfire and the opening of the cooking window. decisionEvent answers
 * three checks: step 1 reads the saved fire flag, step 3 checks whether bag plus item box hold
 * enough gunpowder, and step 4 checks whether any unlocked recipe is a cooking one. executeEvent
 * step 7 lights the fire: it saves the same flag that step 1 reads, plays the fire effects and
 * consumes one gunpowder. Step 9 opens the cooking window and stops its pause timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookingEventHandler : BaseEventHandler {
    /// <summary>レシピのリスト</summary>
    [SerializeField]
    RecipeList _recipe;
    /// <summary>料理ウィンドウ</summary>
    [SerializeField]
    GameObject _cookingWindow;
    /// <summary>火のオブジェクト</summary>
    [SerializeField]
    GameObject _fire;
    /// <summary>焚き火の演出</summary>
    [SerializeField]
    BonfireEffect _fireEffect;
    /// <summary>火薬</summary>
    [SerializeField]
    MaterialItemInfo _kayaku;
    /// <summary>木</summary>
    [SerializeField]
    MaterialItemInfo _wood;
    /// <summary>アイテムボックス</summary>
    [SerializeField]
    ItemBoxDataHandler _itemBox;

    /// <summary>必要な火薬数</summary>
    static int NUM_KAYAKU = 1;
    /// <summary>必要な木数</summary>
    static int NUM_WOOD;

    /// <summary> イベントで使用するアイテムを取得 </summary>
    override public List<EventSelectMaterialUpdator.StructSelectMaterial> getUseMaterialList(EventInfoKeeper info) {
        List<EventSelectMaterialUpdator.StructSelectMaterial> list = new List<EventSelectMaterialUpdator.StructSelectMaterial>();
        // Only step 5 returns an entry, for example "name×1". Enough is set to true without
        // checking stock, because step 3 has already checked it.
        if(info.EventNumber == 5) {
            EventSelectMaterialUpdator.StructSelectMaterial selectMaterial;
            selectMaterial = new EventSelectMaterialUpdator.StructSelectMaterial();
            selectMaterial.MaterialName = _kayaku.Name + "×" + NUM_KAYAKU;
            selectMaterial.Enough = true;
            list.Add(selectMaterial);
        }
        return list;
    }

	override public bool decisionEvent (EventInfoKeeper info) {
        //なべに火をつける
        if (info.EventNumber == 1) {
            ModeGetter mode = AllDataAccessor.Instance.getMode();
            // The key combines the item-info key with the current mode, so each mode keeps its own
            // fire flag. Step 7 of executeEvent builds the same key when it saves the flag.
            string itemKey = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());
            return ES2.Load<bool>(itemKey + DataKey.TAG_COOKING_FIRE);
        }
        //火薬
        if (info.EventNumber == 3) {
            int kayakuIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_kayaku.Name);
            int haveKayaku = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(kayakuIndex);
            int numInKayakuBox = _itemBox.getItemNumInBox(kayakuIndex);
            // Bag and box are added together. For example, 0 in the bag plus 1 in the box meets
            // the requirement of 1.
            if (haveKayaku + numInKayakuBox >= NUM_KAYAKU) {
                return true;
            }
        }
        //なべ完成
        if (info.EventNumber == 4) {
            ModeGetter mode = AllDataAccessor.Instance.getMode();
            string itemKey = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());
            // Entry i of the saved flag list matches recipe i in _recipe, and only entries set to
            // true are checked. An empty list falls through to false.
            List<bool> recipeFlagList = ES2.LoadList<bool>(itemKey + DataKey.TAG_INVENTION);
            for (int i = 0; i < recipeFlagList.Count; i++) {
                if (!recipeFlagList[i]) continue;
                if (_recipe.getRecipe(i).Value.IsCooking) {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

	override public IEnumerator executeEvent(EventInfoKeeper info) {
        //なべに火をつける
        if (info.EventNumber == 7) {
            ModeGetter mode = AllDataAccessor.Instance.getMode();
            string itemKey = mode.addModeInfo(DataKey.DATAKEY_ITEM_INFO, mode.getMode());
            // The flag is saved before any effects play, so step 1 reports the fire as lit from
            // this point on.
            ES2.Save(true, itemKey + DataKey.TAG_COOKING_FIRE);
            Debug.Log("cookingbonfire:" + true);

            SoundManager.Instance.ManagerSE.playSoundEffect("sound_fire");
            _fire.SetActive(true);
            _fireEffect.gameObject.SetActive(true);
            _fireEffect.fire();

            //使った分の火薬を消費する
            int kayakuIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_kayaku.Name);
            int haveKayaku = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(kayakuIndex);
            //持ってる火薬でたりている場合
            if (haveKayaku > 0) {
                AllDataAccessor.Instance.getBagHandler().removeItem(kayakuIndex, NUM_KAYAKU);
            }
            //たりてない分はboxの火薬を使う
            else {
                _itemBox.removeItem(kayakuIndex, NUM_KAYAKU);
            }
        }

        //なべ完成
        if (info.EventNumber == 9) {
            Debug.Log("料理を始める");
            _cookingWindow.SetActive(true);
            // The window is activated first and then its PauseTimer is stopped.
            _cookingWindow.GetComponent<PauseTimer>().stopTimer();
        }
        

        // Neither step waits, so the coroutine finishes after a single frame.
        yield return null;
	}
}
