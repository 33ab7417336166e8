/*
 * Activates a given rod event object half a second after being asked, using a coroutine on this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * 円盤ごもくイベントがおわったらロッドイベントがひょっこり来るやつ
 * 2020/06/16
*/
public class IntoPondRodArriveHandler : MonoBehaviour
{
    /// <summary>
    /// アマゾンの遅れでロッドイベントが遅れてくる
    /// </summary>
    /// <param name="rodEvent"></param>
    public void arriveRodEvent(GameObject rodEvent)
    {
        // The coroutine runs here, so it keeps going when the caller destroys its own object right
        // afterwards.
        StartCoroutine(arriveRodEventCoroutine(rodEvent));
    }
    public IEnumerator arriveRodEventCoroutine(GameObject rodEvent)
    {
        //アマゾンの遅れは0.5秒じゃ！
        yield return new WaitForSeconds(0.5f);
        rodEvent.SetActive(true);
    }
}
