/*
 * Passes the end of the monkey animation on to MonkeyRescueEventHandler.
 */
using UnityEngine;

/*
　* 出てくる猿を管理するやつ　盗んでいく
 2020/05/01 
*/
public class MonkeyAnimationHandler : MonoBehaviour
{
    [SerializeField]
    MonkeyRescueEventHandler _monkeyRescue;

    //猿のアニメーションを終了させるメソツ
    public void endMonkeyAnimation()
    {
        _monkeyRescue.endMonkeyAnimation();
    }
}
