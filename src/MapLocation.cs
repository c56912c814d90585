using UnityEngine;

/// <summary>
///	A map location is a visible location on the map, at which the player
///	can play a level (story or infinite), select special abilities etc.
/// </summary>
public class MapLocation : MonoBehaviour
{
	#region Fields

	public bool								isStartLocation;
	public int								levelNumber;
	public bool								isPlayableLevel = true;
	protected LevelStatusStorage			m_LevelStatusStorage;

	#endregion

	#region Properties

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the status of this instance.
	/// </summary>
	/// <value>The status of this instance.</value>
	// -------------------------------------------------------------------
	public MapLocationStatusEnum status
	{
		// Reads the storage, which is null until InitializeState runs.
		get
		{
			return LevelStorage.LevelStatus;
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the level status storage.
	/// </summary>
	/// <value>The level status storage.</value>
	// -------------------------------------------------------------------
	public virtual LevelStatusStorage LevelStorage
	{
		get
		{
			return m_LevelStatusStorage;
		}
	}

	#endregion

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the map this location belongs to.
	/// </summary>
	/// <returns>The map this location belongs to.</returns>
	// -------------------------------------------------------------------
	public Map Map()
	{
		Map l_Map = null;

		// Searches upward from this object for the first Map, starting with itself.
		Transform t = transform;
		l_Map = t.GetComponent<Map>();
		// Parent game object may have a scrip and may be also a parent
		// so we have to check also this level game objects
		while (t.parent != null && l_Map == null)
		{
			t = t.parent;
			l_Map = t.GetComponent<Map>();
		}
		
		// Null when no ancestor has a Map.
		return l_Map;
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Initializes the state of the instance from saved game datas
	/// </summary>
	// -------------------------------------------------------------------
	public virtual void InitializeState()
	{
        // The save key is the current slot, the map number and the level number, so this needs a
        // Map above it.
        m_LevelStatusStorage = new LevelStatusStorage(CurrentLocationsStorage.CurrentSlot, Map().mapNumber, levelNumber);
	}
}
