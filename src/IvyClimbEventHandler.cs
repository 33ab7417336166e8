/*
 * Runs the ivy climb. Step 4 has the monkey deliver the ivy: it waits for two animation callbacks,
 * extends the ivy and saves that this is done. Step 6 sends the player to the foot of the ivy
 * through PlayerTouch, then moves the player straight to _goal with physics off and hands control
 * back. decisionEvent unlocks step 1 after the monkey rescue and step 3 after the ivy is down.
 * Awake shows the ivy already hanging when it was saved as done, and a pause during the climb
 * saves the foot of the ivy as the player position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * ツタのぼりのイベントをハンドルする
 * 猿が出てきてテンガ持ってきて、どっかにつるを固定させてスルスルって登っていくやつ
 2020/05/06
*/
public class IvyClimbEventHandler : BaseEventHandler, ApplicationPauseInterface
{
    //つるを下すプレハブ
    [SerializeField]
    Animator _ivyRollObject;

    //猿のアニメーター
    [SerializeField]
    Animator _monkeyObject;

    //つるの目的地
    [SerializeField]
    Vector3 _goal;

    //プレイヤー
    [SerializeField]
    GameObject _player;

    //イベント終了後にスルスル登ったあとで進行方向を設定する
    [SerializeField]
    EventAreaKeeper _areaKeeper;

    //イベン中にプレイヤーを動かさなくする　といっても選択肢系のイベントでは効かないです
    [SerializeField]
    GameObject _guard;

    [SerializeField]
    PlayerTouch _playerTouch;

    [SerializeField]
    IvyExtendAnimation _ivyExtend;

    /// <summary>
    /// Inspector switch: when true, the player is set to the upward walk pose after the climb.
    /// </summary>
    [SerializeField]
    bool _isIvyAnimeEnd = true;

    /// <summary>
    /// Foot of the ivy, in the same space as _goal; _pCenter is added when it is used as a touch
    /// target.
    /// </summary>
    [SerializeField]
    Vector3 _ivyFrontPos;

    //ぼくでぃんぐボックスの中心点 外部に設定することができない　だから取得して足して更新する
    [SerializeField]
    GameObject _pCenterObj;

    //ツタが下されるアニメーションをすることができるかどうか
    bool _ivyAnime;
    //猿がツルを持った状態でのアニメーションが終わったかどうか
    bool _monkeyAnime;
    //このイベントが旅だっていれば終了
    bool _ivyAnimeEnd;
    //現在つるのぼり中であればTRUE
    bool _climbNow;

    //プレイヤーのぼくでぃんぐぼっくすの中央点 
    Vector3 _pCenter;


    /// <summary>
    /// ツル設定
    /// </summary>
    void Awake()
    {
        // Read once here; this local offset is added to every target passed to PlayerTouch.
        _pCenter = _pCenterObj.transform.localPosition;

        //ここで木の葉っぱも出現処理しとく
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        // When the mode check fails or the climb was already unlocked, the ivy appears fully
        // extended at once and the rolling ivy object is hidden.
        if (!mode.getMode()
            || ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_IVY_CLIMB))
        {
            //ツルを下した状態で待機
            if (_ivyExtend != null)
            {
                StartCoroutine(_ivyExtend.fallIvy(true));
            }

            //つる巻きイベント無効化
            if (_ivyRollObject != null)
            {
                _ivyRollObject.gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// イベントレベルに合わせてイベントを選択
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override bool decisionEvent(EventInfoKeeper info)
    {
        // Each step is allowed only when the mode check fails or the matching saved flag is set.
        // Every other step number returns false.
        ModeGetter mode = AllDataAccessor.Instance.getMode();

        //猿が出現するイベント
        if (info.EventNumber == 1)
        {
            //猿が出現してなかったら
            if (!mode.getMode()
                || ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_MONKEY_RESCUE))
            {
                return true;
            }
        }
        //つるのぼりイベント
        else if (info.EventNumber == 3)
        {
            //まだ猿が出現してなかったら
            if (!mode.getMode()
                || ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_IVY_CLIMB))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// イベントの実行
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override IEnumerator executeEvent(EventInfoKeeper info)
    {
        //ツルのアニメーションだけ再生する
        if (info.EventNumber == 4)
        {
            //ガードをしておく
            _guard.SetActive(true);

            //キャラクターに重なる猿（嫌なイベントやなｗ）
            _monkeyObject.gameObject.SetActive(true);

            //アニメーション
            _ivyAnime = false;
            // Both flags are cleared before the clip starts. IvyMonkeyAnimationHandler sets them
            // again through fallIvy and endMonkeyAnimation, which releases the two waits in order.
            _monkeyAnime = false;
            _monkeyObject.Play("MonkeyIvyComeAnimation");

            //ツルがおりてくるまで待機
            yield return

              new WaitUntil(() => _ivyAnime);
            //つるがひもつき状態にする
            _ivyRollObject.Play("IvyRollAnimation");

            //コマンドエクステンド
            StartCoroutine(_ivyExtend.fallIvy(false));

            //猿が消えるまで待つ
            yield return new WaitUntil(() => _monkeyAnime);

            //猿を消す
            _monkeyObject.gameObject.SetActive(false);

            //二度と猿のアニメーションは流れない
            ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_IVY_CLIMB);

            //プレイヤーの動きを有効化
            _guard.SetActive(false);
        }

        //ツルをのぼる
        else if (info.EventNumber == 6)
        {
            // Marks the climb as running, so applicationPause knows to save the foot of the ivy.
            _climbNow = true;

            _guard.SetActive(true);

            //キャラクターを移動させる
            PlayerMoveState moveState
                = _player.GetComponent<PlayerMoveState>();
            moveState.changeMoveState(PlayerMoveState.MoveState.Walk);

            //タッチイベントで自動で進むようにする
            _playerTouch.setEventPosition(_ivyFrontPos + _pCenter);
            yield return new WaitForSeconds(0.3f);

            //位置パラメータを戻す
            _playerTouch.endEventPosition();
            //角度調整
            _playerTouch.setAngle(90);
            yield return new WaitForSeconds(0.7f);

            //ツルを登るアニメーションの再生

            Animator pAnime = _player.GetComponent<Animator>();
            // The current area event is stored before the climb and put back afterwards.
            EventInfoKeeper eveInfo = _areaKeeper.NowEvent;

            //挙動をおかしくしないために、たとえば木の上にぶつかった時にはねとぶのを防止する
            _player.GetComponent<Rigidbody2D>().simulated = false;

            _ivyAnimeEnd = false;

            pAnime.Play("PlayerIvyClimb");

            yield return StartCoroutine(ivyClimb());
            // With the player now at _goal, the touch target is set to the same spot before
            // physics is turned back on with gravity off.
            _playerTouch.setTargetPosition(_goal+_pCenter);
 
            _player.GetComponent<Rigidbody2D>().simulated = true;
            _player.GetComponent<Rigidbody2D>().gravityScale = 0;
            _playerTouch.setTargetPosition(_goal + _pCenter);

            //ここですぐに有効にするとつかまる瞬間を直線移動したことにされて移動方向が真左になるから少し待つ
            yield return new WaitForSeconds(0.1f);

            //進行方向を上にすることでそのままのイベントエリアで歩きがけるようにする
            if (_isIvyAnimeEnd)
            {
                pAnime.SetFloat("Walk", 0);
                pAnime.Play("PlayerUp");
            }

            //ツルがだめになるから元に戻す処理をしておく
            _areaKeeper.NowEvent = eveInfo;

            //プレイヤーの動きを有効化
            _guard.SetActive(false);

            _climbNow = false;
        }


        yield return null;
    }

    /// <summary>
    /// ツルを登っていくやつ
    /// </summary>
    /// <returns></returns>
    IEnumerator ivyClimb()
    {
        // Moves at 1 unit per second along the direction fixed at the start; for example, a goal 2
        // units away takes about 2 seconds.
        float speed = 1.0f;

        //位置
        Vector3 pos = _player.transform.position;

        //移動方向
        Vector3 dir = (_goal - pos).normalized;

        while (true)
        {
            pos = _player.transform.position;
            pos.x += dir.x * Time.deltaTime * speed;
            pos.y += dir.y * Time.deltaTime * speed;
            _player.transform.position = pos;

            //ゴールと近くにいたか、通り過ぎたら終わり
            if ((pos - _goal).magnitude < 0.025f || Vector3.Dot(_goal - pos, dir) < 0)
            {
                // The loop stops within 0.025 of _goal, or once the dot product turns negative
                // because the step overshot. The position then snaps to _goal exactly.
                break;
            }
            yield return null;
        }
        Debug.Log("goal+pCenter:" + _goal);
        _player.transform.position = _goal;
    }

    /// <summary>
    /// 猿のアニメーションを終了させる関数
    /// </summary>
    public void endMonkeyAnimation()
    {
        _monkeyAnime = true;
    }

    /// <summary>
    /// ツルの先端部分を落としたときにこのメソッド
    /// </summary>
    public void fallIvy()
    {
        _ivyAnime = true;
    }

    /// <summary>
    /// つるアニメーションが終わったときに呼ばれる
    /// </summary>
    public void endIvyAnimation()
    {
        _ivyAnimeEnd = true;
    }

    public void applicationPause(bool pause)
    {
        Debug.Log("ivyApplicationPause:" + pause);
        // Only a pause during step 6 acts. It records the foot of the ivy as the climb start and
        // saves it as the player position under the mode key.
        if (pause &&
            _climbNow)
        {
            Debug.Log("ivyFront:" + _ivyFrontPos);
            _player.GetComponent<PlayerMove>().setClimbStartPosition(_ivyFrontPos);

            //セーブは失敗するｗ
            ModeGetter mode = AllDataAccessor.Instance.getMode();
            string posKey = mode.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, mode.getMode())
                + DataKey.TAG_PLAYER_POSITION;
            ES2.Save<Vector3>(_ivyFrontPos, posKey);
        }
    }
}
