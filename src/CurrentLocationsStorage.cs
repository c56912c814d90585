/*
 * Keeps the current save slot, map and level in static fields, loaded lazily from PlayerPrefs on
 * first access and written back only by Save. Each value is stored under its own key: the slot
 * under one global key, the map under a key per slot, and the level under a key per slot and map.
 * Changing the slot reloads the map and level stored for that slot. Changing the map resets the
 * level to 1. Missing keys read as 1.
 */
using UnityEngine;

public class CurrentLocationsStorage
{
    /// <summary>
    /// Load sets this before reading anything, because it reads values through the property
    /// getters; those getters call LoadIfNeeded, and it must not start Load again.
    /// </summary>
    protected static bool s_IsLoaded = false;

    protected const string c_CurrentSlotKey = "Current Slot";

    protected const string c_CurrentMapKey = "Current Map";

    protected const string c_CurrentLevelKey = "Current Level";

    protected static int s_CurrentSlot;
    protected static int s_CurrentMap;
    protected static int s_CurrentLevel;
				
    public static int CurrentSlot
    {
        get
        {
            LoadIfNeeded();
            return s_CurrentSlot;
        }
        set
        {
            LoadIfNeeded();
            if (s_CurrentSlot != value)
            {
                s_CurrentSlot = value;
                // The previous slot's map and level are dropped unsaved, and the new slot's values
                // come from its own keys.
                s_CurrentMap = LoadCurrentMap(CurrentSlot);
                s_CurrentLevel = LoadCurrentLevel(CurrentSlot, CurrentMap);
            }
        }
    }

    public static int CurrentMap
    {
        get
        {
            LoadIfNeeded();
            return s_CurrentMap;
        }
        set
        {
            LoadIfNeeded();
            if (s_CurrentMap != value)
            {
                s_CurrentMap = value;
                // The level for the new map is not read from storage. Its stored value is
                // overwritten with 1 when Save runs next.
                s_CurrentLevel = 1;
            }
        }
    }

    public static int CurrentLevel
    {
        get
        {
            LoadIfNeeded();
            return s_CurrentLevel;
        }
        set
        {
            LoadIfNeeded();
            s_CurrentLevel = value;
        }
    }

    //Tools

    protected static string CurrentSlotKey()
    {
        return c_CurrentSlotKey;
    }

    protected static int LoadCurrentSlot()
    {
        int l_CurrentSlot = PlayerPrefs.GetInt(CurrentSlotKey(), 1);
        return l_CurrentSlot;
    }

    protected static string CurrentMapKey(int a_Slot)
    {
        // Slot 2 gives "Current Map: 2".
        return c_CurrentMapKey + ": " + a_Slot;
    }
				
    protected static int LoadCurrentMap(int a_Slot)
    {
        int l_CurrentMap = PlayerPrefs.GetInt(CurrentMapKey(a_Slot), 1);
        return l_CurrentMap;
    }

    protected static string CurrentLevelKey(int a_Slot, int a_Map)
    {
        // Slot 2 and map 3 give "Current Level: 2, 3".
        return c_CurrentLevelKey + ": " + a_Slot + ", " + a_Map;
    }
				
    protected static int LoadCurrentLevel(int a_Slot, int a_Map)
    {
        int l_CurrentLevel = PlayerPrefs.GetInt(CurrentLevelKey(a_Slot, a_Map), 1);
        return l_CurrentLevel;
    }

    protected static void LoadIfNeeded()
    {
        if (!s_IsLoaded)
        {
            Load();
        }
    }

    public static void Load()
    {
        s_IsLoaded = true;

        s_CurrentSlot = LoadCurrentSlot();
        s_CurrentMap = LoadCurrentMap(CurrentSlot);
        s_CurrentLevel = LoadCurrentLevel(CurrentSlot, CurrentMap);
    }

    public static void Save()
    {
        // Reads go through the getters, so calling Save before anything is loaded first loads the
        // stored values and then writes them back.
        PlayerPrefs.SetInt(CurrentSlotKey(), CurrentSlot);

        PlayerPrefs.SetInt(CurrentMapKey(CurrentSlot), CurrentMap);

        int l_CurrentLevel = CurrentLevel;
        PlayerPrefs.SetInt(CurrentLevelKey(CurrentSlot, CurrentMap), l_CurrentLevel);
    }
}
