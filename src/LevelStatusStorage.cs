using UnityEngine;

/// <summary>
/// Shows how many stars are achieved for the current map. The stars
/// are a notification to the player, how well he did collecting the
/// achievements on the map.
/// </summary>
public enum StarsEnum
{
    NotInititalized,
    None,
    One,
    Two,
    Three
}

/// <summary>
/// Stores, if the current level is locked or unlocked.
/// </summary>
public class LevelStatusStorage
{
    protected const string c_LevelStatusKey = "Level Status";

    protected int m_Slot;
    protected int m_Map;
    protected int m_Level;

    protected MapLocationStatusEnum m_LevelStatus;

    public LevelStatusStorage(int a_Slot, int a_Map, int a_Level)
    {
        Initialize(a_Slot, a_Map, a_Level);
    }
				
    public int Slot
    {
        get
        {
            return m_Slot;
        }
    }

    public int Map
    {
        get
        {
            return m_Map;
        }
    }

    public int Level
    {
        get
        {
            return m_Level;
        }
    }

    protected static string LevelStatusKey(int a_Slot, int a_Map, int a_Level)
    {
        // Example: slot 1, map 2, level 3 gives "Level Status: 1, 2, 3".
        return c_LevelStatusKey + ": " + a_Slot + ", " + a_Map + ", " + a_Level;
    }

    public MapLocationStatusEnum LevelStatus
    {
        get
        {
            return m_LevelStatus;
        }
        set
        {
            // Every assignment writes to PlayerPrefs, even when the value is unchanged.
            m_LevelStatus = value;
            SaveLevelStatus(m_Slot, m_Map, m_Level, m_LevelStatus);
        }
    }

    protected static MapLocationStatusEnum LoadLevelStatus(int a_Slot, int a_Map, int a_Level)
    {
        // A missing key yields Locked. The stored int is cast back without a range check.
        MapLocationStatusEnum l_LevelLoaded = 
            (MapLocationStatusEnum)PlayerPrefs.GetInt(
                LevelStatusKey(
                    a_Slot, a_Map, a_Level), 
                    (int)MapLocationStatusEnum.Locked);
        return l_LevelLoaded;
    }
    
    protected static void SaveLevelStatus(int a_Slot, int a_Map, int a_Level, MapLocationStatusEnum a_Status)
    {
        PlayerPrefs.SetInt(LevelStatusKey(a_Slot, a_Map, a_Level), (int)a_Status);
    }
    
    /// <summary>
    /// Can be called again to rebind this object to another level. The status is then reloaded.
    /// </summary>
    public virtual void Initialize(int a_Slot, int a_Map, int a_Level)
    {
        m_Slot = a_Slot;
        m_Map = a_Map;
        m_Level = a_Level;

        m_LevelStatus = LoadLevelStatus(m_Slot, m_Map, m_Level);
    } 
}
