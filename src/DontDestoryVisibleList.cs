/*
 * Hides or shows a persistent object's visuals depending on the active scene's name. At Awake and
 * after every scene load, it checks whether that name is in _disableSceneNameList and passes the
 * result to reverseVisibleObject, where true hides. The sceneLoaded handler is subscribed only
 * while the component is enabled, so a disabled instance ignores scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DontDestoryVisibleList : MonoBehaviour
{
    /// <summary>ここで扱うドントデストロイオブジェクトの描画を管理するクラス</summary>
    [SerializeField]
    private VisibleObject _visible = null;

    /// <summary>描画を切るシーン名リスト</summary>
    [SerializeField]
    private List<string> _disableSceneNameList = null;

    private void Awake()
    {
        // Applies the rule for the scene the object starts in.
        changeVisible();
    }

    private void OnEnable()
    {
        //シーンのロードに対してアクションを追加
        SceneManager.sceneLoaded += OnLevelWasLoad;
    }

    private void OnDisable()
    {
        //シーンのロードに対してアクションを削除
        SceneManager.sceneLoaded -= OnLevelWasLoad;
    }

    /// <summary>現在のシーンの描画の変更を行う</summary>
    private void OnLevelWasLoad(Scene scene, LoadSceneMode mode)
    {
        changeVisible();
    }

    /// <summary>表示非表示を切り替える</summary>
    private void changeVisible()
    {
        //現在のシーン情報
        string sceneName = SceneManager.GetActiveScene().name;

        //現在のシーンが無効シーンならば
        if (isDisableSceneName(sceneName))
        {
            //非表示
            _visible.reverseVisibleObject(true);
        }
        else
        {
            _visible.reverseVisibleObject(false);
        }
    }

    /// <summary>非表示シーンかどうか</summary>
    /// <param name="name">実験するシーン名</param>
    private bool isDisableSceneName(string name)
    {
        //リスト内に同じシーン名があるかどうか
        for (int i = 0; i < _disableSceneNameList.Count; i++)
        {
            // The comparison is exact and case-sensitive, and a null entry in the list throws
            // here.
            if (_disableSceneNameList[i].Equals(name))
            {
                return true;
            }
        }

        return false;
    }
}
