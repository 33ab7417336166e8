/*
 * Clears all PlayerPrefs, saves that, then deletes ES2's default save folder.
 */
using UnityEngine;

public class DebugButton : MonoBehaviour {

	public void deleteAllData() {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        ES2.DeleteDefaultFolder();
    }
}
