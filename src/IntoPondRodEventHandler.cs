/*
 * Runs the pond rod event, the counterpart of the disk event. On step 3 the player picks an item,
 * which is thrown into the pond and removed from the bag; step 4 makes the rod surface and saves
 * that; step 6 removes the handler. On waking it either removes itself at once or, once the event
 * is done, first rebuilds the rod at rest. executeEvent leaves its outcome in _eventState for
 * getExecuteEndAfterState. Its waits rely on other code hiding the selection window and clearing
 * the inherited animation flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * 水面に浮かんでるロッドのイベントをハンドルするクラス
 * （ほとんどIntoPondDiskEventHandlerのコピー
 */
public class IntoPondRodEventHandler : IntoPondBaseEventHandler
{
    /// <summary>
    /// Inspector data for the single rod: the item it stands for and the local position where it
    /// rests after surfacing.
    /// </summary>
    [System.Serializable]
    public struct StructRodData
    {
        [SerializeField]
        MaterialItemInfo _rod;

        [SerializeField]
        Vector3 _pos;
        public MaterialItemInfo Rod
        {
            get { return _rod; }
        }
        public Vector3 Pos
        {
            get { return _pos; }
        }
    }


    [SerializeField]
    StructRodData _rodData;

    [SerializeField]
    GameObject _rodPrefab;

    [SerializeField]
    GameObject _rodParent;

    [SerializeField]
    GameObject _selectWindow;

    [SerializeField]
    GameObject _gurdWindow;

    [SerializeField]
    GameObject _player;

    //投げるときに使うプレハブ
    [SerializeField]
    GameObject _throughPrefab;

    //generateするときの親のオブジェクト
    [SerializeField]
    GameObject _throughParent;

    //水しぶきアニメーション
    [SerializeField]
    Animator _splashAnimator;


    /// <summary>
    /// EVENT_YES by default on each run, EVENT_END when nothing was picked and EVENT_NO when the
    /// item fails the name test.
    /// </summary>
    EventEndState _eventState;

    /// <summary>
    /// 初期化してイベントを瓜二つ
    /// </summary>
    void Awake()
    {

        ModeGetter mode = AllDataAccessor.Instance.getMode();
        // When this mode check fails, the handler only destroys itself and activates nothing else.
        if (!mode.getMode())
        {
            removeEvent();
            return;
        }

        bool compEvent = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_ROD);
        if (compEvent)
        {
            Debug.Log("伝説イベント終了:");

            // The rod is rebuilt at rest only if step 4 saved its come-out flag; either way the
            // handler is then removed.
            bool rodCome = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_ROD);

            createRod(rodCome, false);
            Debug.Log("伝説イベント終了:rodCome:" + rodCome);

            removeEvent();
        }
    }

    /// <summary>
    /// イベント終了後のイベントの動きのステートを取得
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override EventEndState getExecuteEndAfterState(EventInfoKeeper info)
    {
        return _eventState;
    }

    /// <summary>
    /// イベントを実行
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override IEnumerator executeEvent(EventInfoKeeper info)
    {
        _eventState = EventEndState.EVENT_YES;

        //アイテム選択イベント
        if (info.EventNumber == 3)
        {
            // The wait resumes when other code hides the window, with the choice left in the
            // inherited _selectItem and _selectIndex.
            _selectWindow.SetActive(true);

            //アイテム選択が終わるまで待機
            yield return new WaitUntil(() => !_selectWindow.activeSelf);

            //アイテムが選択できていない場合
            if (_selectItem == null)
            {
                _eventState = EventEndState.EVENT_END;
                yield break;
            }

            //投げるアイテムの名前の中に円盤が入っているかどうか
            string strBomboo = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.BOMBOO);
            string strRod = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.ROD);
            // The state stays EVENT_YES only when the name contains both the rod text and the
            // bamboo text. Any other item is still thrown and removed.
            if (!_selectItem.Name.Contains(strRod)
                || !_selectItem.Name.Contains(strBomboo))
            {
                _eventState = EventEndState.EVENT_NO;
            }
            
            //ガードを有効化
            _gurdWindow.SetActive(true);

            GameObject player = GameObject.Find("Player");
            PlayerTouch pTouch = player.GetComponent<PlayerTouch>();
            PlayerMoveState moveState
                = player.GetComponent<PlayerMoveState>();
            moveState.changeMoveState(PlayerMoveState.MoveState.Walk);

            // Gives PlayerTouch a fixed event position for 0.3 s, then clears it and sets the
            // angle to 90 before the throw.
            pTouch.setEventPosition(new Vector2(0, -0.73f));
            yield return new WaitForSeconds(0.3f);

            //位置パラメータを戻す
            pTouch.endEventPosition();
            //角度調整
            pTouch.setAngle(90);
            yield return new WaitForSeconds(0.7f);

            //ロッドが飛んでいくアニメーション
            _throughAnime = true;
            // Raising _throughAnime before spawning keeps the following wait from passing early;
            // the spawned object gets this handler as its PondEvent.
            GameObject throughItem = createThroughItem(_selectItem);
            throughItem.GetComponent<Animator>().Play("LakeThroughItemAnimation");

            yield return new WaitUntil(() => !_throughAnime);
            DestroyObject(throughItem);

            //波紋が出るアニメーション
            _splashAnime = true;

            // The splash object stays visible until _splashAnime is cleared, then a 3 second pause
            // follows before the guard drops.
            _splashAnimator.gameObject.SetActive(true);
            _splashAnimator.Play("LakeSplashAnimation");
            yield return new WaitUntil(() => !_splashAnime);

            _splashAnimator.gameObject.SetActive(false);

            //その他のオブジェクトが出るステートに更新する
            yield return new WaitForSeconds(3);

            //おわり
            _gurdWindow.SetActive(false);

            //アイテムを消す処理
            int itemIndex = AllDataAccessor.Instance.getAllItemList().searchItemIndex(_selectItem.Name);
            // Unlike the disk event, the removal also passes the list position that was chosen in
            // the selection window.
            AllDataAccessor.Instance.getBagHandler().removeItemByPlace(itemIndex, _selectIndex, true, true);
        }

        //水面に消える
        if (info.EventNumber == 4)
        {
            _splashAnimator.gameObject.SetActive(true);

            _splashAnimator.Play("LakeSplashAnimation");

            // Both flags are saved, so the next Awake takes the completed path and rebuilds the
            // rod without animation.
            ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_ROD);

            SoundManager.Instance.ManagerSE.playSoundEffect("sound_water");

            //再度初期化
            createRod(true, true);

            ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_ROD);
        }

        //最後のイベントが終わったらこのイベントを無効にする
        if (info.EventNumber == 6)
        {
            removeEvent();
        }
        yield return null;
    }
    /// <summary>
    /// 投げるのに使うアイテムを生成
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    GameObject createThroughItem(MaterialItemInfo item)
    {
        // Spawned under the through parent, then moved to the player's world position and given
        // the chosen item's sprite.
        GameObject throughItem = Instantiate(_throughPrefab, _throughParent.transform);
        throughItem.transform.SetParent(_throughParent.transform);

        //キャラクターの位置に生成
        throughItem.transform.position = _player.transform.position;

        //親のスクリプトセット
        throughItem.GetComponent<WaterfallCaveAnimationHandler>().PondEvent = this;

        //画像をセットしとく
        //これもなんかIconInfoにうまくまとめられるはず
        throughItem.GetComponent<SpriteRenderer>().sprite
            = item.Image;

        return throughItem;

    }
    /// <summary>
    /// rodが出現する
    /// </summary>
    /// <param name="rodCome"></param>
    /// <param name="first"></param>
    public void createRod(bool rodCome, bool first)
    {
        //ロッド作ってない
        if (!rodCome)
        {
            return;
        }

        //ロッド作る
        GameObject rod = Instantiate(_rodPrefab, _rodParent.transform);
        rod.transform.SetParent(_rodParent.transform);

        // A restored rod has its animator disabled so it stays at _rodData.Pos. A new rod starts
        // at local zero and is moved by the fly-out clip played below.
        if (!first)
        {
            //アニメーションパラメータ消す
            rod.GetComponent<Animator>().enabled = false;
            //位置は初期位置にしとく
            rod.transform.localPosition = _rodData.Pos;
        }
        else
        {
            rod.transform.localPosition = Vector3.zero;
        }


        /*
         * ここからはロッドの位置情報を更新する
        */

        //ロッド情報更新
        OnMapRodObject onMapRodObject = rod.GetComponent<OnMapRodObject>();

        //視認しやすいように拡大してるけどこれでいいのかマジで.....？
        onMapRodObject.setInitData(_rodData.Rod, 0.8f, new Vector2(0.5f, 0.5f));

        if (first)
        {
            //アニメーション再生.........
            rod.GetComponent<Animator>().Play("LakeFlyOutRodItemAnimation");
        }

    }

    /// <summary>
    /// イベントを終了させる
    /// </summary>
    public void removeEvent()
    {
        //終わり
        DestroyObject(gameObject);
    }
}
