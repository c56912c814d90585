/*
 * Keeps one level's statistics (cherry count, feather bitmask, best time) in PlayerPrefs under
 * keys built from slot, map and level. Initialize runs the base setup and then loads all three
 * values into the fields, reading the m_Slot, m_Map and m_Level fields rather than its arguments.
 * Each property setter writes straight to PlayerPrefs, but only when the new value improves on the
 * held one: cherries only rise, feathers are OR-ed into the mask, and time only falls. Until
 * Initialize has loaded them, the fields hold zero and the setters compare against that.
 */
using UnityEngine;

public class LevelStatisticsStorage : LevelStatusStorage
{
	#region Static access methods.
	
	protected const string c_NumberOfCollectedCherriesKey = "Number of Collected Cherries";
	protected const string c_CollectedFeathersKey = "Collected Feathers";
	protected const string c_BestTimeKey = "Best Time";
	
	#endregion
	#region Fields.
	
	protected int m_NumberOfCollectedCherries;
	protected int m_CollectedFeathers;
	protected float m_BestTime;
	
	#endregion
	#region Construction.
	
	public LevelStatisticsStorage( int a_Slot, int a_Map, int a_Level ) : base( a_Slot, a_Map, a_Level )
	{
	}
	
	#endregion

	#region Key handling.
	
	/// <summary>
	/// Keys are the label, ": ", then slot, map and level joined by ", "; slot 0, map 1, level 2
	/// gives "Number of Collected Cherries: 0, 1, 2".
	/// </summary>
	protected static string NumberOfCollectedCherriesKey(int a_Slot, int a_Map, int a_Level)
	{
		return c_NumberOfCollectedCherriesKey + ": " +
			a_Slot.ToString() + ", " + a_Map.ToString() + ", " + a_Level.ToString();
	}
	
	protected static string CollectedFeathersKey(int a_Slot, int a_Map, int a_Level)
	{
		return c_CollectedFeathersKey + ": " + 
			a_Slot.ToString() + ", " + a_Map.ToString() + ", "  +a_Level.ToString();
	}
	
	protected static string BestTimeKey(int a_Slot, int a_Map, int a_Level)
	{
		return c_BestTimeKey + ": " + 
			a_Slot.ToString() + ", " + a_Map.ToString() + ", " + a_Level.ToString();
	}
	
	#endregion
	#region Properties.
	
	public int NumberOfCollectedCherries
	{
		get
		{
			return m_NumberOfCollectedCherries; 
		}
		set
		{
			// A lower or equal count is ignored, so the stored value is the highest ever set.
			if( value > m_NumberOfCollectedCherries )
			{
				m_NumberOfCollectedCherries = value;
				SaveNumberOfCollectedCherries( m_Slot, m_Map, m_Level,
					m_NumberOfCollectedCherries );
			}
		}
	}
	
	public int CollectedFeathers
	{
		get
		{
			return m_CollectedFeathers;
		}
		set
		{
			// Bits are only added, never cleared: mask 0b0101 set with 0b0010 becomes 0b0111. The
			// save happens even when no bit changed.
			m_CollectedFeathers |= value;
			SaveCollectedFeathers( m_Slot, m_Map, m_Level, m_CollectedFeathers );
		}
	}
	
	public float BestTime
	{
		get
		{
			return m_BestTime;
		}
		set
		{
			// Zero stands for no recorded time, so the first value is taken; after that only a
			// strictly smaller time replaces it.
			if( m_BestTime == 0.0f || m_BestTime > value )
			{
				m_BestTime = value;
				SaveBestTime( m_Slot, m_Map, m_Level, m_BestTime );
			}
		}
	}
	
	#endregion
	#region Player preferences access.
	
	protected static int LoadNumberOfCollectedCherries(int a_Slot, int a_Map, int a_Level)
	{
		// A missing key yields 0, which the setters read as nothing collected.
		int l_NumberOfCollectedCherries = PlayerPrefs.GetInt(
			NumberOfCollectedCherriesKey(a_Slot, a_Map, a_Level), 0 );
		return l_NumberOfCollectedCherries;
	}
	
	protected static void SaveNumberOfCollectedCherries( int a_Slot, int a_Map, int a_Level,
		int a_Number )
	{
		PlayerPrefs.SetInt( NumberOfCollectedCherriesKey(a_Slot, a_Map, a_Level), a_Number );
	}
	
	protected static int LoadCollectedFeathers(int a_Slot, int a_Map, int a_Level)
	{
		// A missing key yields an empty mask.
		int l_CollectedFeathers = PlayerPrefs.GetInt( CollectedFeathersKey(a_Slot, a_Map, a_Level), 0 );
		return l_CollectedFeathers;
	}
	
	protected static void SaveCollectedFeathers( int a_Slot, int a_Map, int a_Level, int
		a_CollectedFeathers )
	{
		PlayerPrefs.SetInt( CollectedFeathersKey(a_Slot, a_Map, a_Level), a_CollectedFeathers );
	}
	
	protected static float LoadBestTime(int a_Slot, int a_Map, int a_Level)
	{
		// A missing key yields 0.0f, the setter's marker for no best time.
		float l_BestTime = PlayerPrefs.GetFloat( BestTimeKey(a_Slot, a_Map, a_Level), 0.0f );
		return l_BestTime;
	}
	
	protected static void SaveBestTime( int a_Slot, int a_Map, int a_Level, float a_BestTime )
	{
		PlayerPrefs.SetFloat( BestTimeKey(a_Slot, a_Map, a_Level), a_BestTime );
	}
	
	#endregion
	#region Operations.
	
	public override void Initialize(int a_Slot, int a_Map, int a_Level)
	{
		base.Initialize( a_Slot, a_Map, a_Level );
		
		m_NumberOfCollectedCherries = LoadNumberOfCollectedCherries( m_Slot, m_Map, m_Level );
		m_CollectedFeathers = LoadCollectedFeathers( m_Slot, m_Map, m_Level );
		m_BestTime = LoadBestTime( m_Slot, m_Map, m_Level );
	}

	public int NumberOfCollectedFeathers()
	{
		int l_FeatherCounter = 0;
		// Only bits 0 to 30 are tested, so bit 31 is never counted; mask 0b1011 counts 3.
		for(int l_FeatherIndex =0; l_FeatherIndex < 31;l_FeatherIndex++)
		{
			if(IsFeatherAlreadyCollected(l_FeatherIndex ))
				++l_FeatherCounter;		
		}
		
		return l_FeatherCounter;
	}

	public bool IsFeatherAlreadyCollected(int a_FeatherIndex)
	{
		bool featherStatus;
		int featherBitValue = BitValueOfFeatherWithIndex(a_FeatherIndex);
		featherStatus = ( featherBitValue & CollectedFeathers ) != 0;
		return featherStatus;
	}

	public static int BitValueOfFeatherWithIndex(int a_FeatherIndex)
	{
		// Index 3 gives 8; C# uses only the low five bits of an int shift count, so index 32 gives
		// 1.
		int bitValue = 1 << a_FeatherIndex; // equivalent 2^a_FeatherIndex
		return bitValue;
	}
	
	#endregion
}
