/*
 * Shows the gallery tutorial window once: if the saved GALLERY flag is false, it waits until the
 * window is closed and then saves the flag as true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GalleryTutorialHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject _tutorialWindow;

    void Start()
    {
        List<bool> tutorial = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
        if (!tutorial[(int)ConstData.TUTORIAL_KIND.GALLERY]) StartCoroutine("tutorialCouroutine");
    }

    private IEnumerator tutorialCouroutine()
    {
        // The flag list is reloaded here and saved back whole, so only the GALLERY entry changes.
        List<bool> tutorial = ES2.LoadList<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
        _tutorialWindow.SetActive(true);
        yield return new WaitUntil(() => !_tutorialWindow.activeSelf);

        tutorial[(int)ConstData.TUTORIAL_KIND.GALLERY] = true;
        ES2.Save(tutorial, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_TUTORIAL);
    }
}
