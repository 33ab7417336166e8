/*
 * Runs the pond disk event. On waking it rebuilds the floating disks from saved flags. On event
 * step 3 the player picks an item, which is thrown into the pond and taken out of the bag. Step 4
 * brings two disks out of the water and saves completion, and step 6 hands over to the rod event
 * and removes this handler. executeEvent leaves its outcome in _eventState, which the event system
 * reads back through getExecuteEndAfterState. Its waits depend on other code hiding the selection
 * window and clearing the inherited animation flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * 水面に浮いてる円盤のイベントをハンドルするクラス
 * 2020/06/15 
*/
public class IntoPondDiskEventHandler : IntoPondBaseEventHandler
{
    /// <summary>
    /// One inspector entry per disk slot: the item the disk stands for and the local position where
    /// it rests once it has surfaced. Index 0 pairs with the "Right" fly-out clip and index 1 with
    /// "Left".
    /// </summary>
    [System.Serializable]
    public struct StructDiskData
    {
        [SerializeField]
        MaterialItemInfo _disk;

        [SerializeField]
        Vector3 _pos;
        public MaterialItemInfo Disk
        {
            get { return _disk; }
        }
        public Vector3 Pos
        {
            get { return _pos; }
        }
    }


    [SerializeField]
    List<StructDiskData> _diskList;

    [SerializeField]
    GameObject _diskPrefab;

    [SerializeField]
    GameObject _diskParent;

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

    [SerializeField]
    BaseEventHandler _rodEvent;

    [SerializeField]
    IntoPondRodArriveHandler _rodArrive;


    /// <summary>
    /// Set to EVENT_YES at the start of each executeEvent. It becomes EVENT_END when no item was
    /// chosen and EVENT_NO when the thrown item is not a disk.
    /// </summary>
    EventEndState _eventState;

    /// <summary>
    /// 初期化してイベントを瓜二つ
    /// </summary>
    void Awake()
    {
        // When this mode check fails, the disk event is skipped entirely: the rod event is shown
        // at once and this object is destroyed.
        ModeGetter mode = AllDataAccessor.Instance.getMode();
        if (!mode.getMode())
        {
            _rodEvent.gameObject.SetActive(true);
            removeEvent();
            return;
        }

        // Disks that are already out of the water are placed at rest. The saved list needs at
        // least two entries, one per slot.
        List<bool> diskComeList = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_DISK);
        //円盤生成
        createDisks(diskComeList, false);

        bool compEvent = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_DISK);
        // Once the disk event is complete, the rod event takes over. The disks are created above,
        // before this object is removed.
        if (compEvent)
        {
            _rodEvent.gameObject.SetActive(true);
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
        Debug.Log("イベントの実行を行う : " + info.EventNumber);
        _eventState = EventEndState.EVENT_YES;

        //アイテム選択イベント
        if (info.EventNumber == 3)
        {
            // The wait below resumes when other code deactivates the window, with the pick stored
            // in the inherited _selectItem.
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
            string diskStr = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.DISK);
            // A non-disk item still goes through the full throw and is removed from the bag; only
            // the returned state changes, to EVENT_NO.
            if (!_selectItem.Name.Contains( diskStr))
            {
                _eventState = EventEndState.EVENT_NO;
            }

            //ガードを有効化
            _gurdWindow.SetActive(true);

            // The player is found here by the name "Player", while createThroughItem takes its
            // position from the _player field.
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

            //円盤が飛んでいくアニメーション
            _throughAnime = true;
            // The flag is raised before spawning so the wait below cannot pass early. The spawned
            // object receives this handler as its PondEvent, and the wait ends only when the flag
            // is cleared.
            GameObject throughItem = createThroughItem(_selectItem);
            throughItem.GetComponent<Animator>().Play("LakeThroughItemAnimation");

            yield return new WaitUntil(() => !_throughAnime);
            DestroyObject(throughItem);

            //波紋が出るアニメーション
            _splashAnime = true;

            // Same pattern for the splash: its object stays visible until _splashAnime is cleared,
            // then a 3 second pause follows before the guard drops.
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
            // The index is looked up by name in the global item list, and one unit is removed from
            // the bag.
            AllDataAccessor.Instance.getBagHandler().removeItem(itemIndex, 1, true, true);
        }

        //水面に消える
        if (info.EventNumber == 4)
        {
            _splashAnimator.gameObject.SetActive(true);

            _splashAnimator.Play("LakeSplashAnimation");

            // Forces both disk flags on and saves them before spawning, so a later Awake rebuilds
            // both disks at rest. The loaded list must hold at least two entries.
            List<bool> diskComeFakeList = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_DISK);

            //円盤がかえる処理
            for(int i = 0; i < 2; ++i)
            {
                diskComeFakeList[i] = true;
            }
            ES2.Save<bool>(diskComeFakeList, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_COME_OUT_DISK);

            SoundManager.Instance.ManagerSE.playSoundEffect("sound_water");

            //再度初期化
            createDisks(diskComeFakeList, true);

            // Marks the disk event complete, which sends the next Awake down the rod hand-over
            // path.
            ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_INTO_POND_DISK);
        }

        //rod出現
        if(info.EventNumber == 6)
        {
            // The rod is activated by a coroutine on IntoPondRodArriveHandler, which keeps running
            // after removeEvent destroys this object on the next line.
            _rodArrive.arriveRodEvent(_rodEvent.gameObject);
            removeEvent();
        }
        yield return null;
    }
    /// <summary>
    /// 投げるのに使うアイテムを生成（円盤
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
    /// 円盤を生成
    /// </summary>
    /// <param name="diskCome"></param>
    /// <param name="first"></param>
    public void createDisks(List<bool> diskCome, bool first)
    {
        // posString[i] picks the fly-out clip; for example, i = 1 plays
        // "LakeFlyOutLeftItemAnimation". Slots whose flag is false are skipped.
        string[] posString = { "Right", "Left" };
        for (int i = 0; i < 2; ++i)
        {
            if (!diskCome[i])
            {
                continue;
            }

            //円盤作る
            GameObject disk = Instantiate(_diskPrefab, _diskParent.transform);
            disk.transform.SetParent(_diskParent.transform);

            // Restored disks have their animator disabled so no clip moves them off the _diskList
            // position. New disks start at local zero and are moved by the fly-out clip played
            // below.
            if (!first)
            {
                //アニメーションパラメータ消す
                disk.GetComponent<Animator>().enabled = false;
                //位置は初期位置にしとく
                disk.transform.localPosition = _diskList[i].Pos;
            }
            else
            {
                //座標を0に
                disk.transform.localPosition = Vector3.zero;
            }

            /*
             * ここからは円盤の位置情報を更新する
            */

            //円盤情報更新
            OnMapDiskObject onMapDiskObject = disk.GetComponent<OnMapDiskObject>();

            //視認しやすいように拡大してるけどこれでいいのかマジで.....？
            onMapDiskObject.setInitData(_diskList[i].Disk, 0.8f, new Vector2(0.5f, 0.5f));
            // Ties the disk to slot i, the same index used for diskCome and _diskList.
            onMapDiskObject.OnMapItemIndex = i;

            if (first)
            {
                //アニメーション再生.........
                disk.GetComponent<Animator>().Play("LakeFlyOut" + posString[i] + "ItemAnimation");
            }

            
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
