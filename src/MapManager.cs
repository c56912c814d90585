/*
 * Runs a map scene. Escape or P switches MapState between navigation and the map menu. In
 * navigation, Enter or keypad Enter loads the level at the egg's current location. Setting
 * MapState always broadcasts a change message.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
	protected MapState m_MapState;
	
	protected MapEgg m_MapEgg;

	protected MapStateChangedMessage m_MapStateChangedMessage = new MapStateChangedMessage();
	
	public MapState MapState 
	{
		get
		{
			return m_MapState;
		}
		
		set
		{
			m_MapState = value;
			
			MessageManager.mapStateChangedMessage.SendMessage(m_MapStateChangedMessage);
		}
	}

	#region instance singleton
	
	static MapManager s_Instance = null;
	public static MapManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}
	
	#endregion
	
	protected void Awake()
	{
		if(s_Instance == null)
		{
			s_Instance = this;
			
			MessageManagerRegistrations();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Clears the singleton so the next map scene can claim it; a second instance that destroys
	/// itself in Awake leaves it alone.
	/// </summary>
	protected void OnDisable()
	{
		if(s_Instance == this)
		{
			s_Instance = null;

			MessageManagerUnregistrations();
		}
	}
	
	protected void Start()
	{
		// A MapEgg must exist in the scene, since the Enter key reads its current location.
		m_MapEgg = (MapEgg)FindObjectOfType(typeof(MapEgg));
	}
	
	#region register message managers
	
	protected void MessageManagerRegistrations()
	{
	}
	
	protected void MessageManagerUnregistrations()
	{
	}
	
	#endregion
	
	protected void Update()
	{
		if(MapState == MapState.MapNavigation)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
			{
				// When both are pressed in the same frame, Escape wins over Enter.
				MapState = MapState.MapMenu;
			}
			else if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				// The map comes from CurrentLocationsStorage, and the level number comes from the
				// location the egg stands on.
				SceneLookupManager.Instance.LoadLevel(CurrentLocationsStorage.CurrentMap, m_MapEgg.CurrentChuckLocation.levelNumber);
			}
		} 
		else if(MapState == MapState.MapMenu)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
			{
				MapState = MapState.MapNavigation;
			}
		}
	}
}
