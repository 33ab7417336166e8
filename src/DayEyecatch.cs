/*
 * Shows the day-start eyecatch. When enabled, it writes the day number, sends the day as an ads
 * event, then runs a coroutine. The coroutine waits until FadeManager reports full black and then
 * until the fade ends, holds the panel for TIME_VIEW seconds, fades it out over TIME_FADE seconds,
 * deactivates itself and requests an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DayEyecatch : MonoBehaviour
{
    /// <summary>シーン全体を隠す</summary>
    [SerializeField] private CanvasGroup _canvasGroup = null;

    /// <summary>日時表示テキスト</summary>
    [SerializeField] private Text _dayText = null;

    /// <summary>消えるまでの時間</summary>
    private static float TIME_FADE = 0.5f;

    /// <summary>どのくらい出し切っておくかの時間</summary>
    private static float TIME_VIEW = 2f;

    private void OnEnable()
    {
        updateDayText();

        // The coroutine is started by its string name, so renaming fadeCoroutine breaks this call
        // without a compile error.
        StartCoroutine("fadeCoroutine");
    }

    /// <summary>文章を更新する</summary>
    private void updateDayText()
    {
        //合計経過日数
        int day = AllDataAccessor.Instance.getDayTimer().getSpendDay(false);
        // The elapsed day count is shown plus one, so 0 elapsed days appears as day 1.
        _dayText.text = "第" + (day + 1) + "天";

        // 経過日数をイベントとして送信
        string dayString = day.ToString() + "day";
        // The event name uses the raw count, for example "2day" while the text shows day 3.
        UnityAdsManager.InstanceUnityAds.onSetEvent(dayString);
    }

    /// <summary>指定時間後フェードアウトさせる</summary>
    private IEnumerator fadeCoroutine()
    {
        //フェード真っ暗になるまで待つ
        yield return new WaitUntil(() => FadeManager.Instance.isFadeMax == true);

        //指定時間そのままにする
        _canvasGroup.alpha = 1;

        //フェード管理がフェード機能を終了する
        yield return new WaitUntil(() => FadeManager.Instance.isFading == false);

        //フェードが終わったら
        //指定時間そのままにする
        yield return new WaitForSeconds(TIME_VIEW);

            // Alpha drops linearly: 0.25 s into the fade gives 1 - 0.25 / 0.5 = 0.5. Once the
            // value is clamped to 0, the loop exits on that same frame.
            float spendTime = 0;
            while (true)
            {
                spendTime += Time.deltaTime;

                //経過時間からフェードアウト計算
                float alpha = 1 - spendTime / TIME_FADE;
                alpha = alpha <= 0 ? 0 : alpha;

                //透明化
                _canvasGroup.alpha = alpha;

                //透明なら終わる
                if (alpha <= 0)
                {
                    break;
                }

                yield return null;
            }
        //自身を削除
        this.gameObject.SetActive(false);

        // 広告の表示
        int day = AllDataAccessor.Instance.getDayTimer().getSpendDay(false);
        // This still runs after SetActive(false) because no yield follows; deactivation only stops
        // the coroutine at its next yield. The check holds whenever the elapsed day count is zero
        // or more.
        if(day + 1 >= 1)
        {
            UnityAdsManager.InstanceUnityAds.ShowAd(UnityAdsManager.AdType.insert, 45);
        }
    }
}
