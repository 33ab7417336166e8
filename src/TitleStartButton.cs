/*
 * Handles the title screen's survival and free mode buttons. Each one saves the chosen mode,
 * copies the player's saved scene into the start-scene key, reloads bag, day timer and craft data,
 * and then fades to that scene, or to BaseCampScene when the name is empty. Survival first plays
 * the opening movie while its saved flag is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleStartButton : MonoBehaviour
{
    [SerializeField] private SceneFader _sceneFader;
    [SerializeField] private MovieHandler _hdMovie;
    public void clickSurvivalMode() {
        UnityAdsManager.InstanceUnityAds.ShowAd(UnityAdsManager.AdType.banner, 100);
        ES2.Save<bool>(true, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_MODE_SUVIVAL);

        var modeGetter = AllDataAccessor.Instance.getMode();
        var playerData = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());

        string sceneName = ES2.Load<string>(playerData + DataKey.TAG_PLAYER_SCENE);
        Debug.Log("サバイバル始まるシーン名:" + sceneName);

        // The scene the run starts in is recorded under its own key, separate from the
        // current-scene key.
        ES2.Save<string>(sceneName, playerData + DataKey.TAG_PLAYER_START_SCENE);

        AllDataAccessor.Instance.getBagHandler().reloadData();
        AllDataAccessor.Instance.getDayTimer().reloadData();
        AllDataAccessor.Instance.getCraftInvetion().reloadData();

        bool loadOpening = ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_MOVIE_OPENING);
        if(!loadOpening) {
            StartCoroutine(openingMovieCoroutine(sceneName));
        }
        else {
            toNextScene(sceneName);
        }
    }

    public void clickFreeMode() {
        // Only free mode logs this event before showing the banner.
        UnityAdsManager.InstanceUnityAds.onSetEvent("enterFreeGame");
        UnityAdsManager.InstanceUnityAds.ShowAd(UnityAdsManager.AdType.banner, 100);
        ES2.Save<bool>(false, DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_MODE_SUVIVAL);

        var modeGetter = AllDataAccessor.Instance.getMode();
        var playerData = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());

        string sceneName = ES2.Load<string>(playerData + DataKey.TAG_PLAYER_SCENE);
        ES2.Save<string>(sceneName, playerData + DataKey.TAG_PLAYER_START_SCENE);
        Debug.Log("フリー始まるシーン名:" + sceneName);

        AllDataAccessor.Instance.getBagHandler().reloadData();
        AllDataAccessor.Instance.getDayTimer().reloadData();
        AllDataAccessor.Instance.getCraftInvetion().reloadData();
        toNextScene(sceneName);
    }

    private IEnumerator openingMovieCoroutine(string name) {
        _hdMovie.startMovie();
        // The condition is polled each frame. The seen flag is saved only after the movie ends, so
        // leaving mid-movie means it plays again next time.
        yield return new WaitUntil(() => _hdMovie.EndMovie);
        ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_MOVIE_OPENING);

        toNextScene(name);
    }

    private void toNextScene(string name) {
        if(name.Equals(string.Empty)) {
            _sceneFader.changeScene("BaseCampScene");
        }
        else {
            _sceneFader.changeScene(name);
        }
    }
}
