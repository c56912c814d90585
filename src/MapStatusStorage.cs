/*
 * Loads and saves the status of one map in one save slot through PlayerPrefs. The status is read
 * once in the constructor, and each assignment to MapStatus writes straight back. A map with no
 * stored value reads as NotInitialized, except map 1, which reads as Unlocked in every slot so
 * that the first map is open from the start.
 */
using UnityEngine;

public enum MapStatusEnum
{
    NotInitialized,
    Locked,
    Unlocked,
    Solved
}

public class MapStatusStorage
{

    protected const string c_MapStatusKey = "Map Status";

    protected int m_Slot;

    protected int m_Map;

    protected MapStatusEnum m_MapStatus;

    public MapStatusStorage(int a_Slot, int a_Map)
    {
        m_Slot = a_Slot;
        m_Map = a_Map;
        m_MapStatus = LoadMapStatus(m_Slot, m_Map);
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

    public MapStatusEnum MapStatus
    {
        get
        {
            return m_MapStatus;
        }
        set
        {
            m_MapStatus = value;
            SaveMapStatus(m_Slot, m_Map, m_MapStatus);
        }
    }

    protected static string MapStatusKey(int a_Slot, int a_Map)
    {
        // Slot 1 and map 4 give "Map Status: 1, 4".
        return c_MapStatusKey + ": " + a_Slot + ", " + a_Map;
    }

    protected MapStatusEnum LoadMapStatus(int a_Slot, int a_Map)
    {
        MapStatusEnum l_MapStatus = (MapStatusEnum)PlayerPrefs.GetInt(MapStatusKey(a_Slot, a_Map), (int)MapStatusEnum.NotInitialized);

        if ((a_Map == 1) && (l_MapStatus == MapStatusEnum.NotInitialized))
        {
            l_MapStatus = MapStatusEnum.Unlocked;
        }

        return l_MapStatus;
    }

    protected void SaveMapStatus(int a_Slot, int a_Map, MapStatusEnum a_Status)
    {
        PlayerPrefs.SetInt(MapStatusKey(a_Slot, a_Map), (int)a_Status);
    }
}
