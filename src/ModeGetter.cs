/*
 * Reads the saved survival flag and builds mode-specific keys; for example, addModeInfo("Item",
 * true) gives "ItemSurvival" and false gives "ItemFree".
 */
using UnityEngine;

public class ModeGetter : MonoBehaviour {

    public bool getMode() {
        return ES2.Load<bool>(DataKey.DATAKEY_GAME_BASE_INFO + DataKey.TAG_MODE_SUVIVAL);
    }

    public string addModeInfo(string key, bool mode) {
        if (mode) {
            return key + "Survival";
        }
        else {
            return key + "Free";
        }
    }
}
