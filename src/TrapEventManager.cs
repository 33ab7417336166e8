/*
 * Stores three parallel values for each trap handler (state, set day and caught meat index) in
 * lists indexed by the handler's position in _trapList. Awake loads each list from ES2 under a key
 * built from the game mode, a tag and the active scene name, pads it to one entry per trap and
 * saves at once. Each update writes one entry and then saves all three lists again.
 * TrapEventHandler reads and writes through these methods, using itself as the key.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapEventManager : MonoBehaviour
{
    /// <summary>
    /// Set by a handler while its selection window is open, so releaseTrap can reach it.
    /// </summary>
    private TrapEventHandler _selectTrap;
    [SerializeField] private List<TrapEventHandler> _trapList = new List<TrapEventHandler>();
    private List<int> _trapStateList = new List<int>();
    private List<int> _trapDayList = new List<int>();
    private List<int> _trapMeatList = new List<int>();
    public TrapEventHandler SelectTrap
    {
        get { return _selectTrap; }
        set { _selectTrap = value; }
    }

    private void Awake()
    {
        ModeGetter gMode = AllDataAccessor.Instance.getMode();
        string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        string trapListKey = gMode.addModeInfo(DataKey.DATAKEY_GAME_INFO, gMode.getMode()) + DataKey.TAG_EVENT_TRAP + scene;
        string trapDayKey = gMode.addModeInfo(DataKey.DATAKEY_GAME_INFO, gMode.getMode()) + DataKey.TAG_EVENT_TRAP_CREATE + scene;
        string trapMeatKey = gMode.addModeInfo(DataKey.DATAKEY_GAME_INFO, gMode.getMode()) + DataKey.TAG_EVENT_TRAP_MEAT + scene;
        // Traps with no saved day get a value two below the current spend day; for example, spend
        // day 5 gives lastDay 4 and a default day of 3.
        int lastDay = AllDataAccessor.Instance.getDayTimer().getSpendDay(true) - 1;
        _trapStateList = loadList(trapListKey, 0);
        _trapDayList = loadList(trapDayKey, lastDay-1);
        _trapMeatList = loadList(trapMeatKey, -1);
        // Saving right after loading stores the padded entries.
        save();
    }
    
    /// <summary>
    /// Loads a saved list. Each trap in _trapList past its end, or every trap with no saved data,
    /// gets an entry of initData.
    /// </summary>
    private List<int> loadList(string key, int initData)
    {
        List<int> list = new List<int>();
        if (ES2.Exists(key))
        {
            list = ES2.LoadList<int>(key);
        }
        for(int i=list.Count; i< _trapList.Count; i++)
        {
            list.Add(initData);
        }
        return list;
    }

    public int getTrapState(TrapEventHandler hdlEvent)
    {
        int index = getTrapIndex(hdlEvent);
        // Returns -1 when the handler is not in _trapList or has no entry; getTrapDay and
        // getTrapMeat use the same check.
        if (index < 0 || index >= _trapStateList.Count)
        {
            return -1;
        }
        return _trapStateList[index];
    }

    public int getTrapDay(TrapEventHandler hdlEvent)
    {
        int index = getTrapIndex(hdlEvent);
        if (index < 0 || index >= _trapStateList.Count)
        {
            return -1;
        }
        return _trapDayList[index];
    }

    public int getTrapMeat(TrapEventHandler hdlEvent)
    {
        int index = getTrapIndex(hdlEvent);
        if (index < 0 || index >= _trapStateList.Count)
        {
            return -1;
        }
        return _trapMeatList[index];
    }

    public void releaseTrap()
    {
        if(_selectTrap == null)
        {
            return;
        }
        _selectTrap.releaseTrap();
    }

    public void updateTrapMeat(TrapEventHandler hdlEvent, int meat)
    {
        int index = getTrapIndex(hdlEvent);
        // A handler not in _trapList is ignored, and nothing is saved.
        if (index < 0 || index >= _trapList.Count)
        {
            return;
        }
        _trapMeatList[index] = meat;
        save();
    }

    public void updateTrapList(TrapEventHandler hdlEvent, int state,int day)
    {
        int index = getTrapIndex(hdlEvent);
        if (index < 0 || index >= _trapList.Count)
        {
            return;
        }
        // TrapEventHandler clears a trap by writing state 0 with day -1.
        _trapStateList[index] = state;
        _trapDayList[index] = day;
        save();
    }


    private int getTrapIndex(TrapEventHandler hdlEvent)
    {

        for (int i = 0; i < _trapList.Count; i++)
        {
            if (hdlEvent.Equals(_trapList[i]))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Rebuilds the same keys as Awake, so the mode and scene current at save time decide where the
    /// lists are stored.
    /// </summary>
    private void save()
    {
        ModeGetter gMode = AllDataAccessor.Instance.getMode();
        string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        string trapListKey = gMode.addModeInfo(DataKey.DATAKEY_GAME_INFO, gMode.getMode()) + DataKey.TAG_EVENT_TRAP + scene;
        string trapDayKey = gMode.addModeInfo(DataKey.DATAKEY_GAME_INFO, gMode.getMode()) + DataKey.TAG_EVENT_TRAP_CREATE + scene;
        string trapMeatKey = gMode.addModeInfo(DataKey.DATAKEY_GAME_INFO, gMode.getMode()) + DataKey.TAG_EVENT_TRAP_MEAT + scene;
        ES2.Save(_trapStateList, trapListKey);
        ES2.Save(_trapDayList, trapDayKey);
        ES2.Save(_trapMeatList, trapMeatKey);
    }
}
