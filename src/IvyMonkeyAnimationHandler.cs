/*
 * Receives calls on the ivy monkey and passes them on to IvyClimbEventHandler, releasing its waits
 * for the ivy drop and for the monkey leaving.
 */
using UnityEngine;

/*
　* つたのぼりイベントの猿に設定する、アニメーション管理スクリプト
　* 猿がつるなげるように
 　* つるを落としたとき　：ivy
　   猿が見えなくなったとき：　monkey
 * 2020/05/04
*/
public class IvyMonkeyAnimationHandler : MonoBehaviour
{
    [SerializeField]
    IvyClimbEventHandler _ivyClimb;

    SpriteRenderer _render;

    void Awake()
    {
        _render = GetComponent<SpriteRenderer>();
    }

    public void fallIvy()
    {
        _ivyClimb.fallIvy();
    }

    public void endMonkeyAnime()
    {
        _ivyClimb.endMonkeyAnimation();
    }

    /// <summary>
    /// Sets only the x scale, so a negative value mirrors the monkey horizontally.
    /// </summary>
    public void changeScale(float scale)
    {
        Debug.Log("猿スケール変更:" + scale);
        Debug.Log("猿スケール変更前:" + transform.localScale);

        Vector3 s =this.transform.localScale;
        s.x = scale;

        transform.localScale = s;
        Debug.Log("猿スケール変更あと:" + transform.localScale);
    }
}
