/*
 * Runs the fishing event through several numbered steps that share state across calls. Start waits
 * for the "Player" object so that step 5 can drive its fishing animation. Step 5 opens the rod
 * selector; rod buttons call selectRod or cancelRod and then close it. With a rod chosen, the step
 * plays the cast, lowers that rod's durability and spends one worm. Step 6 of decisionEvent rolls
 * the catch into _fishKind, and step 7 of executeEvent reads that value to award the fish, so step
 * 6 must run first. _eventEndState reports whether step 5 ended because no rod was chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FishingEventHandler : BaseEventHandler {

    /// <summary>使う釣り竿のリスト</summary>
    [SerializeField]
    List<MaterialItemInfo> _rods;
    /// <summary>ミミズ</summary>
    [SerializeField]
    MaterialItemInfo _mimizu;
    /// <summary>釣り場セレクター</summary>
    [SerializeField]
    FishingSelector _selector;

    /// <summary>操作グレイアウト</summary>
    [SerializeField]
    GameObject _dontTouchArea;
    /// <summary>釣りボタン</summary>
    [SerializeField]
    GameObject _fishingButton;
    /// <summary>釣りビュー</summary>
    [SerializeField]
    GameObject _fishingView;
    /// <summary>魚のイメージ</summary>
    [SerializeField]
    UnityEngine.UI.Image _fishImage;
    /// <summary>魚の名前</summary>
    [SerializeField]
    UnityEngine.UI.Text _fishName;
    /// <summary>釣り竿セレクタ</summary>
    [SerializeField]
    GameObject _rodSelector;
    /// <summary>水しぶきの演出用アニメータ</summary>
    [SerializeField]
    Animator _splash;

    /// <summary>選ばれた釣り竿</summary>
    MaterialItemInfo _selectRod;
    /// <summary>選ばれた釣り竿の耐久値</summary>
    int _rodDurable;
    /// <summary>選ばれた釣り竿の要素数</summary>
    int _rodIndex;
    /// <summary>釣れた魚の種類</summary>
    int _fishKind;

    /// <summary>プレイヤーの釣りクラス</summary>
    PlayerFishing _playerFishing;
    EventEndState _eventEndState = EventEndState.EVENT_YES;

    /// <summary>
    /// The search is repeated every frame until the object exists. Until then _playerFishing is
    /// null.
    /// </summary>
    IEnumerator Start() {
        while (true) {
            GameObject player = GameObject.Find("Player");
            if (player == null) {
                yield return null;
                continue;
            }
            _playerFishing = player.GetComponent<PlayerFishing>();
            Debug.Log("プレイヤーが見つかった");
            break;
        }
    }

    /// <summary> イベントで使用するアイテムを取得 </summary>
    override public List<EventSelectMaterialUpdator.StructSelectMaterial> getUseMaterialList(EventInfoKeeper info) {
        List<EventSelectMaterialUpdator.StructSelectMaterial> list = new List<EventSelectMaterialUpdator.StructSelectMaterial>();
        if(info.EventNumber == 3) {
            EventSelectMaterialUpdator.StructSelectMaterial selectMaterial;
            selectMaterial = new EventSelectMaterialUpdator.StructSelectMaterial();
            selectMaterial.MaterialName = _mimizu.Name + "×1";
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
        //はじめてのつり
        if (info.EventNumber == 1) {
            int mimizuIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_mimizu.Name);
            int mimizuNum = AllDataAccessor.Instance.getBagHandler().getItemNumInBag(mimizuIndex);
            int haveRodNum = 0;
            for (int i = 0; i < _rods.Count; i++) {
                int rodIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_rods[i].Name);
                haveRodNum += AllDataAccessor.Instance.getBagHandler().getItemNumInBag(rodIndex);
            }
            // Both conditions are required: for example, 1 worm plus 1 rod of any listed type
            // passes, while 0 worms fails.
            if (mimizuNum >= 1 && haveRodNum >= 1) {
                return true;
            }
            return false;
        }
        //つり終了
        if (info.EventNumber == 6) {
            // A new roll happens each time this step is evaluated. The value -999 from the
            // selector means nothing was caught.
            _fishKind = _selector.fishing(_selectRod);
            if (_fishKind == -999) {
                return false;
            }
            return true;
        }
        //つり竿なくなっちゃった
        if (info.EventNumber == 9) {
            // The check uses durability after this cast: a rod at 1 returns true, and one at 2
            // returns false. After cancelRod the stored value is -1, which also returns true.
            if(_rodDurable - 1 <= 0) {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>処理実行終了時の状態を取得</summary>
    override public EventEndState getExecuteEndAfterState(EventInfoKeeper info) {
        return _eventEndState;
    }

    override public IEnumerator executeEvent(EventInfoKeeper info) {
        // The state is reset on each run, so only a step 5 run with no rod selected ends in
        // EVENT_END.
        _eventEndState = EventEndState.EVENT_YES;
        //はじめてのつり
        if (info.EventNumber == 5) {
            _rodSelector.SetActive(true);
            //釣り竿選択を待つ
            yield return new WaitUntil(() => !_rodSelector.activeSelf);

            //釣り終了
            if(_selectRod == null) {
                // _selectRod is null here only if cancelRod cleared it or no rod was ever chosen.
                // EVENT_END is then returned through getExecuteEndAfterState.
                _eventEndState = EventEndState.EVENT_END;
                yield break;
            }
            _dontTouchArea.SetActive(true);

            //プレイヤーが釣りを始める
            yield return StartCoroutine(_playerFishing.startFishing(_selectRod, 0.3f));
            
            //水しぶきの演出
            _splash.gameObject.SetActive(true);
            _splash.Play("FishingSplashAnimation");
            // The splash plays for 2.75 s, and then the fishing button is shown for 0.7 s before
            // everything is reset.
            yield return new WaitForSeconds(2.75f);

            //釣りボタンが表示される
            _fishingButton.SetActive(true);
            yield return new WaitForSeconds(0.7f);
            _fishingButton.SetActive(false);
            //プレイヤーが終了
            _dontTouchArea.SetActive(false);
            _splash.gameObject.SetActive(false);
            _playerFishing.endFishing();

            //素材消費
            int rodItemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_selectRod.Name);
            // Durability is lowered by 1 on the bag entry given by the index stored in selectRod,
            // and one worm is removed. _rodDurable itself is left unchanged.
            AllDataAccessor.Instance.getBagHandler().durableDown(rodItemIndex, _rodIndex, 1);
            int mimizuIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_mimizu.Name);
            AllDataAccessor.Instance.getBagHandler().removeItem(mimizuIndex, 1);
        }
        //つり結果
        else if(info.EventNumber == 7) {
            // _fishKind comes from step 6. The screw code maps to the screw item, and any index
            // outside the fish list gives null.
            MaterialItemInfo fishInfo = _selector.getFish(_fishKind);
            //画像を変更
            _fishImage.sprite = fishInfo.Image;
            //名前を変更
            _fishName.text = fishInfo.Name;
            //釣れた魚をゲット
            int fishIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(fishInfo.Name);
            AllDataAccessor.Instance.getBagHandler().addItem(fishIndex, 1);
            Debug.Log("魚Index:" + fishIndex + " 名前:" + fishInfo.Name);
            _fishingView.SetActive(true);
            //viewがfalseになるまで待つ
            yield return new WaitUntil(() => !_fishingView.activeSelf);
        }
        yield return null;
	}

    /// <summary>使用する釣り竿を選択</summary>
    public void selectRod(MaterialItemInfo info, int durable, int rodIndex) {
        // Called from a rod button with that button's durability and list index, which step 5 and
        // step 9 use later.
        _selectRod = info;
        _rodDurable = durable;
        _rodIndex = rodIndex;
    }

    /// <summary>選択釣り竿選択を解除</summary>
    public void cancelRod() {
        _selectRod = null;
        // _rodIndex is left as it was; _rodDurable becomes -1.
        _rodDurable = -1;
    }
}
