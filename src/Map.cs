using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages all locations and connections of the map, including location
/// and connection status.
/// </summary>
public class Map : MonoBehaviour
{
	#region Fields

	public bool							fadeInOnStart = true;
	/// <summary>
	/// Number of segments along each drawn path; more segments give a smoother line.
	/// </summary>
	public int							connectionSegmentCount = 20;
	public float						connectionLineWidth = 0.2f;
	/// <summary>
	/// Seconds a path takes to draw itself while opening.
	/// </summary>
	public float						connectionUnlockTime = 2f;
	public MapStatusEnum				status;
	public int							mapNumber;
	public Material						connectionMaterial;
	protected MapSound					m_MapSound;
	protected List<MapLocation>			m_MapLocations = new List<MapLocation>();
	protected List<MapConnection>		m_MapConnections = new List<MapConnection>();
	protected bool						m_IsUnlockingConnections;

	#endregion

	#region Properties

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets all map locations.
	/// </summary>
	/// <value>The map locations.</value>
	// -------------------------------------------------------------------
	public List<MapLocation> MapLocations
	{
		get
		{
			return m_MapLocations;
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets all connections between map locations.
	/// </summary>
	/// <value>The map connections.</value>
	// -------------------------------------------------------------------
	public List<MapConnection> MapConnections
	{
		get
		{
			return m_MapConnections;
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets a value indicating whether this instance is unlocking
	///	connections.
	/// </summary>
	/// <value>
	///	<c>true</c> if this instance is unlocking connections;
	///	otherwise, <c>false</c>.
	/// </value>
	// -------------------------------------------------------------------
	public bool IsUnlockingConnections
	{
		get
		{
			return m_IsUnlockingConnections;
		}
		set
		{
			m_IsUnlockingConnections = value;
		}
	}

	#endregion

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Initializes the map by getting all
	///	<see cref="MapLocation"/>s and <see cref="MapConnection"/>s.
	/// </summary>
	// -------------------------------------------------------------------
	public void Initialize()
	{
        // Initialize map sound
        m_MapSound = GetComponent<MapSound>();
        // The map works without a MapSound; only the unlock sound is skipped.
        if (m_MapSound != null)
        {
            m_MapSound.Initialize();
        }

		// Clear list of map locations
		m_MapLocations.Clear();
		// Get all map locations - they may be in a hierarchy
		MapLocation[] l_MapLocations = GetComponentsInChildren<MapLocation>();
		// Fill map locations in the list
		foreach (MapLocation l_MapLocation in l_MapLocations)
		{
			// Add map location to list
			m_MapLocations.Add(l_MapLocation);
		}
		// Clear list of map connections
		m_MapConnections.Clear();
		// Get all map connections - they can be in a hierarchy
		MapConnection[] l_MapConnections = GetComponentsInChildren<MapConnection>();
		// Fill map connections in the list
		foreach (MapConnection l_MapConnection in l_MapConnections)
		{
			// Set this instance
			l_MapConnection.Map = this;

			// The material goes on every path, including paths that are never drawn.
			l_MapConnection.ApplyMaterial(connectionMaterial);
			// Add map connection
			m_MapConnections.Add(l_MapConnection);
			// Check map location 1 of the connection
			if (l_MapConnection.mapLocation1 == null)
			{
				// Bad end points are only logged; later code that reads them may throw.
				Debug.LogError("There is a map location connection, which has a 'mapLocation1' that is null!");
			}
			else if (!m_MapLocations.Contains(l_MapConnection.mapLocation1))
			{
				Debug.LogError("There is a map location connection, which has a 'mapLocation1' that is not in a child game object of the map!");
			}
			// Check map location 2 of the connection
			if (l_MapConnection.mapLocation2 == null)
			{
				Debug.LogError("There is a map location connection, which has a 'mapLocation2' that is null!");
			}
			else if (!m_MapLocations.Contains(l_MapConnection.mapLocation2))
			{
				Debug.LogError("There is a map location connection, which has a 'mapLocation2' that is not in a child game object of the map!");
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	In addition to initializing the map, this function loads the map
	///	status from the storage.
	/// </summary>
	// -------------------------------------------------------------------
	protected void InitializeFromStorage()
	{
		// The current map number is saved before the location states are read.
		CurrentLocationsStorage.CurrentMap = mapNumber;
		CurrentLocationsStorage.Save();		
		// Iterate through map locations
		foreach (MapLocation l_MapLocation in m_MapLocations)
		{
			// Initialize map location state from storage
			l_MapLocation.InitializeState();
			
			// A just completed location with no outgoing directional path has nothing to animate,
			// so it is marked completed at once.
			if (l_MapLocation.LevelStorage.LevelStatus == MapLocationStatusEnum.JustCompleted)
			{
				bool l_IsNoDirectionalConnectionFromThisLocation = true;
				foreach (MapConnection l_MapConnection in m_MapConnections)
				{
					if (l_MapConnection.isDirectional && l_MapConnection.mapLocation1 == l_MapLocation)
					{
						l_IsNoDirectionalConnectionFromThisLocation = false;
						break;
					}
				}
				if (l_IsNoDirectionalConnectionFromThisLocation)
				{
					l_MapLocation.LevelStorage.LevelStatus = MapLocationStatusEnum.Completed;
				}
			}
		}

		// Iterate through map connections
		foreach (MapConnection l_MapConnection in m_MapConnections)
		{
			// Check if connection is open / not blocked by a map location which is not open
			if (IsMapConnectionOpen(l_MapConnection) == true)
			{
				// Connection is open, draw it because it is unlocked
				l_MapConnection.Status = MapConnectionStatusEnum.Unlocked;
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Initializes the map at the start of the application.
	/// </summary>
	// -------------------------------------------------------------------
	protected void Start()
	{
		// Initialize the map - get all locations and connections
		Initialize();
		// In addition to initializing the map, load the map status from the storage
		InitializeFromStorage();
		// Open the connections to locations, which have been completed
		UnlockNeighborsOfJustCompletedLevels();
		
		// The screen is made opaque right away so the map is not seen before the fade starts.
		if (fadeInOnStart == true)
		{
			// Set color of camera raw image to non transparent
			CameraFadeManager.Instance.SetNonTransparent();
			// Fades earliest in one frame and then it need some frames for full transition
			StartCoroutine(FadeInOneFrameAfterStart());
		}
	}

	protected IEnumerator FadeInOneFrameAfterStart()
	{
		// Waits two frames before fading in.
		yield return null;
		yield return null;

		CameraFadeManager.Instance.FadeIn();
	}

	/// <summary>
	/// Collects the paths that lead out of just completed locations and starts their opening
	/// animation.
	/// </summary>
	protected void UnlockNeighborsOfJustCompletedLevels()
	{
		// We can unlock if locations are just completed and no connections are unlocking at the moment
		List<MapConnection> l_UnlockingConnections = new List<MapConnection>();
		// Collect not yet opened connections
		foreach (MapLocation l_MapLocation in m_MapLocations)
		{
		    // Connections from one location to another can be directional, where this is not allowing
		    // the opening of the location, but only from the other connected
		    // Not opened map locations
		    if (l_MapLocation.LevelStorage.LevelStatus == MapLocationStatusEnum.JustCompleted)
		    {
		        // Connections, which have not been unlocked yet, are then opened
		        foreach (MapConnection l_MapConnection in NeighborConnections(m_MapConnections, l_MapLocation))
		        {
		            // A directional path opens only from its first end.
		            if (l_MapConnection.isDirectional)
		            {
		                if (l_MapConnection.mapLocation1 == l_MapLocation)
		                {
		                    l_UnlockingConnections.Add(l_MapConnection);
		                }
		            }
		            else if (l_MapConnection.mapLocation1.LevelStorage.LevelStatus == MapLocationStatusEnum.Locked)
		            {
		                l_UnlockingConnections.Add(l_MapConnection);
		            }
		            else if (l_MapConnection.mapLocation2.LevelStorage.LevelStatus == MapLocationStatusEnum.Locked)
		            {
		                l_UnlockingConnections.Add(l_MapConnection);
		            }
		        }
		    }
		}
		// Unlock / Open connections to not opened locations - with animation
		if (l_UnlockingConnections.Count > 0 && m_MapSound != null)
		{
			m_MapSound.PlayUnlockSound();
		}

		foreach (MapConnection l_MapConnection in l_UnlockingConnections)
		{
			l_MapConnection.Status = MapConnectionStatusEnum.Unlocking;
		}
	}

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Returns the shortest paths between sorce and ending location.
	/// </summary>
	/// <param name="a_Source">The source location of the path.</param>
	/// <param name="a_Target">The target location of the path.</param>
	/// <returns>The shortest paths between sorce and ending location /
	/// Empty path if location is not reachable/</returns>
	// -------------------------------------------------------------------
	public List<MapLocation> ShortestPath(MapLocation a_Source, MapLocation a_Target)
	{
		// Foreign locations are only logged; the search still runs and may throw on the lookups
		// below.
		if (!m_MapLocations.Contains(a_Source) || !m_MapLocations.Contains(a_Target))
		{
			Debug.LogError("Shortest path can only be calculated for map locations that are part of the map!");
		}

		List<MapLocation> l_Path = new List<MapLocation>();
		List<MapLocation> l_Nodes = new List<MapLocation>();
		List<MapConnection> l_MapConnections = new List<MapConnection>();
		List<MapLocation> l_Queue = new List<MapLocation>();
		// Dijkstra's search: every open location starts at infinity and only the source starts at
		// zero.
		Dictionary<MapLocation, float> l_NodeDistances = new Dictionary<MapLocation, float>();
		Dictionary<MapConnection, float> l_ConnectionDistances = new Dictionary<MapConnection, float>();
		Dictionary<MapLocation, MapLocation> l_PreviousNodes = new Dictionary<MapLocation, MapLocation>();

		// Add nodes that are not locked
		foreach (MapLocation l_MapLocation in m_MapLocations)
		{
			// Only unlocked and completed locations take part; locked and just completed ones are
			// left out.
			if (l_MapLocation.status == MapLocationStatusEnum.Unlocked ||
				l_MapLocation.status == MapLocationStatusEnum.Completed)
			{
				l_Nodes.Add(l_MapLocation);
				l_Queue.Add(l_MapLocation);
				// Set distance to 'Infinity'
				l_NodeDistances.Add(l_MapLocation, Mathf.Infinity);
			}
		}
		// Add connections that are open
		foreach (MapConnection l_MapConnection in m_MapConnections)
		{
			// Check if connection is open / not blocked by a map location, which is not open
			if (IsMapConnectionOpen(l_MapConnection) == true)
			{
				l_MapConnections.Add(l_MapConnection);
				// Add distance
				l_ConnectionDistances.Add(l_MapConnection, l_MapConnection.Spline.SplineLength(3));
			}
		}
		// Set distance of source to '0'
		l_NodeDistances[a_Source] = 0;
		// Has the target location been found?
		bool l_TargetFound = false;

		// Get path to source
		while (l_Queue.Count != 0)
		{
			// Take the item / node with the minimal distance of the queue
			List<MapLocation>.Enumerator l_Enumerator = l_Queue.GetEnumerator();
			// A fresh enumerator sits before the first item, so this step moves it to the first
			// entry.
			if (l_Enumerator.Current == null)
			{
				l_Enumerator.MoveNext();
			}
			// Get first object as minimum
			MapLocation l_MinNode = l_Enumerator.Current;
			float l_MinDistance = l_NodeDistances[l_MinNode];
			// Check through queue to find element with minimum distance
			while (l_Enumerator.MoveNext())
			{
				// Get disance of queue item
				MapLocation l_Node = l_Enumerator.Current;
				float l_Distance = l_NodeDistances[l_Node];
				// Check if distance is smaller - we have new minimum node
				if (l_Distance < l_MinDistance)
				{
					l_MinNode = l_Node;
					l_MinDistance = l_Distance;
				}
			}
			// One map location is not reachable
			if (l_MinDistance == Mathf.Infinity)
			{
				break;
			}
			// We are finished
			if (l_MinNode == a_Target)
			{
				l_TargetFound = true;
				break;
			}
			// Remove the item with the minimal distance from the queue
			l_Queue.Remove(l_MinNode);
			// Iterate through neighbor node connections
			List<MapConnection> l_NeighborConnections = NeighborConnections(l_MapConnections, l_MinNode);
			foreach (MapConnection l_MapConnection in l_NeighborConnections)
			{
				// A bi-directional map connection with three segments has a length of around 8 - 10
				// So, the overall distance can be small depending on the map

				MapLocation l_Neighbor;
				// The neighbour is the other end, whichever end the current location is.
				if (l_MapConnection.mapLocation1 == l_MinNode)
				{
					l_Neighbor = l_MapConnection.mapLocation2;
				}
				else
				{
					l_Neighbor = l_MapConnection.mapLocation1;
				}
				// Calculate updated distance
				float l_Distance = l_MinDistance + l_ConnectionDistances[l_MapConnection];
				// Set distance and link the nodes; a neighbour that is locked or just completed is
				// not in the table and is not entered
				if (l_NodeDistances.ContainsKey(l_Neighbor) && l_Distance < l_NodeDistances[l_Neighbor])
				{
					l_NodeDistances[l_Neighbor] = l_Distance;
					l_PreviousNodes[l_Neighbor] = l_MinNode;
				}
			}
		}

		// Walks back from the target through the predecessor map, then reverses, giving source
		// first and target last.
		if (l_TargetFound)
		{
			// Walk back to the overall shortest path
			MapLocation l_NewSource = a_Target;
			MapLocation l_PreviousMapLocation;
			while (l_PreviousNodes.TryGetValue(l_NewSource, out l_PreviousMapLocation))
			{
				l_Path.Add(l_NewSource);
				l_NewSource = l_PreviousMapLocation;
			}
			// Add source, because we end before
			l_Path.Add(a_Source);
			// Reverse list, because we go backwards - from target to source
			l_Path.Reverse();
		}
		else
		{
			// Target map location is not reachable from source map location - return empty path
			l_Path.Clear();
		}

		return l_Path;
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Returns all neighbors of the location.
	/// </summary>
	/// <returns>All neighbors of the location.</returns>
	/// <param name="a_Location">The location.</param>
	// -------------------------------------------------------------------
	public List<MapConnection> NeighborConnections(MapLocation a_Location)
	{
		return NeighborConnections(m_MapConnections, a_Location);
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Returns all neighbors of the location.
	/// </summary>
	/// <returns>All neighbors of the location.</returns>
	/// <param name="a_Location">The location.</param>
	// -------------------------------------------------------------------
	public List<MapConnection> NeighborConnections(List<MapConnection> a_MapConnections, MapLocation a_Location)
	{
		List<MapConnection> l_MapConnections = new List<MapConnection>();
		
		foreach (MapConnection mapConnection in a_MapConnections)
		{
		    // Matches either end, so direction is not taken into account.
		    if (mapConnection.mapLocation1 == a_Location || mapConnection.mapLocation2 == a_Location)
		    {
		        l_MapConnections.Add(mapConnection);
		    }
		}

		return l_MapConnections;
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Returns the map connection between two map locations.
	/// </summary>
	/// <param name="a_MapLocation1">The 1st map location.</param>
	/// <param name="a_MapLocation2">The 2nd map location.</param>
	/// <returns>The map connection between two map locations.</returns>
	// -------------------------------------------------------------------
	public MapConnection MapConnectionBetweenLocations(MapLocation a_MapLocation1, MapLocation a_MapLocation2)
	{
		MapConnection l_MapConnection = null;

		foreach (MapConnection mapConnection in m_MapConnections)
		{
			// Order of the two locations does not matter; the first match is returned, or null.
			if ((mapConnection.mapLocation1 == a_MapLocation1 && mapConnection.mapLocation2 == a_MapLocation2) ||
				(mapConnection.mapLocation1 == a_MapLocation2 && mapConnection.mapLocation2 == a_MapLocation1))
			{
				l_MapConnection = mapConnection;
				break;
			}
		}

		return l_MapConnection;
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the start map location of the map.
	/// </summary>
	/// <returns>The start map location.</returns>
	// -------------------------------------------------------------------
	public MapLocation StartLocation()
	{
		MapLocation l_StartLocation = null;

		// Empty lists trigger Initialize, so this works even before Start has run.
		if (m_MapLocations.Count == 0)
		{
			Initialize();
		}

		foreach (MapLocation l_MapLocation in m_MapLocations)
		{
			if (l_MapLocation.isStartLocation == true)
			{
				l_StartLocation = l_MapLocation;
				break;
			}
		}
		
		// Null when no location is flagged as the start.
		return l_StartLocation;
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the map location of a level.
	/// </summary>
	/// <param name="a_LevelNumber">The number of the level.</param>
	/// <returns>The map location of a level.</returns>
	// -------------------------------------------------------------------
	public MapLocation MapLocationOfLevel(int a_LevelNumber)
	{
		MapLocation l_MapLocation = null;

		// Empty lists trigger Initialize, so this works even before Start has run.
		if (m_MapLocations.Count == 0)
		{
			Initialize();
		}

		foreach (MapLocation mapLocation in m_MapLocations)
		{
			if (mapLocation.levelNumber == a_LevelNumber)
			{
				l_MapLocation = mapLocation;
				break;
			}
		}

		// Null when no location has this level number; the first match wins.
		return l_MapLocation;
	}

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Returns true, if it is possible to open the connection.
	/// </summary>
	/// <param name="a_MapConnection">the connection that has to be checked</param>
	/// <returns><c>true</c> if it is possible to open the connection, 
	/// <c>false</c> otherwise.</returns>
	// -------------------------------------------------------------------
	protected bool IsMapConnectionOpen(MapConnection a_MapConnection)
	{
	    bool l_ConnectionOpen = false;
		// Check if connections are directional
	    if (a_MapConnection.isDirectional)
	    {
	        // For directional connections, only the neighbor at the 
	        // begin of the connection has to be completed
	        if (a_MapConnection.mapLocation1.status == MapLocationStatusEnum.Completed)
	        {
	            l_ConnectionOpen = true;
	        }
	    }
	    else
	    {
            Debug.LogError ("IsMapConnectionOpen for non directional connections does not work correctly!");
            // For all other connections, both locations need to be unlocked
            if (a_MapConnection.mapLocation1.status == MapLocationStatusEnum.Completed)
            {
                // first is completed or unlocked: open
                if (a_MapConnection.mapLocation2.status == MapLocationStatusEnum.Completed
                    || a_MapConnection.mapLocation2.status == MapLocationStatusEnum.Unlocked)
                {
                    l_ConnectionOpen = true;
                }
            }
            else if (a_MapConnection.mapLocation2.status == MapLocationStatusEnum.Completed)
            {
                // second is completed or unlocked: open
                if (a_MapConnection.mapLocation1.status == MapLocationStatusEnum.Completed
                    || a_MapConnection.mapLocation1.status == MapLocationStatusEnum.Unlocked)
                {
                    l_ConnectionOpen = true;
                }
            }
	    }
		return l_ConnectionOpen;
	}
}
