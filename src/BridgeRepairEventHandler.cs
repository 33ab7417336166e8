/*
 * Runs a one-time bridge repair event that spends logs from the bag. In Awake, the bridge is shown
 * and the handler is disabled when getMode() on the mode object is false or the saved repair flag
 * is already set. decisionEvent (step 2) checks that the bag holds enough logs, and
 * getUseMaterialList (step 3) lists that cost. executeEvent step 4 removes the logs, saves the
 * flag, then fades out, swaps the bridge in and fades back. Step 6 disables the handler so the
 * event cannot fire again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BridgeRepairEventHandler : BaseEventHandler {

	/// <summary> 橋のオブジェクト </summary>
	[SerializeField]
	GameObject _bridgeObject;
	 /// <summary> 橋の素材 </summary>
	[SerializeField]
	MaterialItemInfo _maruta;
    /// <summary> フェード用イメージ </summary>
    [SerializeField]
    UnityEngine.UI.Image _fadeImage;

    /// <summary> 使用するまるたの数 </summary>
    static int NUM_MARUTA = 3;

	// Use this for initialization
	void Awake () {
        ModeGetter mode = AllDataAccessor.Instance.getMode();
		// On a later load the saved flag sends the scene straight to the repaired state, and the
		// handler is deactivated so none of its steps run again.
		if(!mode.getMode() || ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BRIDGE_REPAIR)) {
			makeBridge();
			deleteEvent();
		}
	}

    /// <summary> イベントで使用するアイテムを取得 </summary>
    override public List<EventSelectMaterialUpdator.StructSelectMaterial> getUseMaterialList(EventInfoKeeper info) {
        List<EventSelectMaterialUpdator.StructSelectMaterial> list = new List<EventSelectMaterialUpdator.StructSelectMaterial>();
        // Only step 3 yields an entry, for example "name×3"; every other step returns an empty
        // list. Enough is set to true without looking at the bag, because step 2 has already
        // checked the count.
        if(info.EventNumber == 3) {
            EventSelectMaterialUpdator.StructSelectMaterial selectMaterial;
            selectMaterial = new EventSelectMaterialUpdator.StructSelectMaterial();
            selectMaterial.MaterialName = _maruta.Name + "×" + NUM_MARUTA;
            selectMaterial.Enough = true;
            list.Add(selectMaterial);
        }
        return list;
    }

    /// <summary>
    /// イベントの発生条件.
    /// </summary>
    /// <returns>The event.</returns>
    override public bool decisionEvent (EventInfoKeeper info) {
        if(info.EventNumber == 2) {
            int marutaIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_maruta.Name);
            // Only the bag is counted here, not any item box. With 2 logs this returns false; with
            // 3 or more it returns true.
            int num = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(marutaIndex);
            if(num >= NUM_MARUTA) {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// イベント実行.
	/// </summary>
	override public IEnumerator executeEvent(EventInfoKeeper info) {
        //フェードアウト
        if (info.EventNumber == 4) {
            int marutaIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_maruta.Name);
            // The logs are removed and the flag saved before the fade starts. Awake reads this
            // same key to rebuild the bridge on later loads.
            AllDataAccessor.Instance.getBagHandler().removeItem(marutaIndex, NUM_MARUTA);
            ES2.Save(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_BRIDGE_REPAIR);

            // The fade image must be active before its alpha is animated, and it is hidden again
            // once the fade-in has finished.
            _fadeImage.gameObject.SetActive(true);
            yield return StartCoroutine(fadeCoroutine(true, 0.5f));
            // The bridge is swapped in while the screen is fully covered, with a one-second hold
            // before the fade back.
            makeBridge();
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(fadeCoroutine(false, 0.5f));
            _fadeImage.gameObject.SetActive(false);
        }
        //もうイベントを起こさない
        else if(info.EventNumber == 6){
            deleteEvent();
        }
        yield return null;
	}

	/// <summary>
	/// 橋を作り直す
	/// </summary>
	void makeBridge() {
		_bridgeObject.GetComponent<SpriteRenderer>().enabled = true;
		// The sprite is shown and the 2D collider is switched off together, so the bridge becomes
		// visible and its collider is disabled in the same step.
		_bridgeObject.GetComponent<Collider2D>().enabled = false;
	}

	/// <summary>
	/// このイベントを消す.
	/// </summary>
	void deleteEvent() {
		// Deactivating the GameObject also stops this handler and its coroutines.
		gameObject.SetActive(false);
	}

    /// <summary>フェードのコルーチン</summary>
    /// <param name="fadeOut">フェードアウトならtrue</param>
    IEnumerator fadeCoroutine(bool fadeOut, float sec) {
        // Alpha is spendTime / sec, reversed for a fade-in, and it is not clamped. For example,
        // with sec 0.5 and 0.1 s frames, a fade-out goes 0.2, 0.4 … 1.0 and then stops. A larger
        // last frame can leave alpha slightly above 1 or below 0.
        Color fadeColor = _fadeImage.color;
        float spendTime = 0;

        while (true) {
            spendTime += Time.deltaTime;
            float alpha = spendTime / sec;
            if (!fadeOut)
                alpha = 1 - alpha;

            fadeColor = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha);
            _fadeImage.color = fadeColor;

            if (fadeOut && alpha >= 1) {
                break;
            }
            else if (!fadeOut && alpha <= 0) {
                break;
            }

            yield return null;
        }
        yield break;
    }
}
