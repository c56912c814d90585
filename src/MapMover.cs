using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** <summary>
  * This script is attached to a <see cref="Marble"/> gameObject on the map
  * to place the marble at the map position and allow moving between different locations.
  * </summary>
  */
public class MapMover : FilteredCameraRaycast
{
	public Map	map;
	public Vector3 positionOffset;
	
	protected	Transform	m_CachedTransform;
	
	protected	MapLocation	m_CurrentLocation;
	protected	bool	m_IsMoving;
	
	protected float m_TsPerSecond = 4;
	
	/** <summary>
	  * gets the Map and sets the Marble to the start Location of the map.
	  * </summary> 
	  */
	protected override void Start()
	{	
		base.Start();
		
		if(map == null)
		{
			Debug.LogError("'map' in 'MapFigureMover' is not allowed to be null!");
		}
		
		// A current level of 0 means no level has been visited yet, so the marble starts at the
		// map's start location.
		if (CurrentLocationsStorage.CurrentLevel == 0)
		{
			m_CurrentLocation		= map.StartLocation();
		}
		else
		{
			m_CurrentLocation		= map.MapLocationOfLevel(CurrentLocationsStorage.CurrentLevel);
		}
		
		// The transform is cached before SetPosition because SetPosition writes through
		// m_CachedTransform.
		m_CachedTransform	= transform;
		SetPosition(m_CurrentLocation.transform.position);
	}
	
	
	/** <summary>
	  * This method checks if someone has clicked on a map location and moves to the
	  * appropriate location
	  * </summary>
	  */
	protected void Update()
	{		
		// Clicks are ignored while a path is being followed, so a move cannot start a second
		// coroutine on top of the running one.
		if (!m_IsMoving && Input.GetButton("Fire1"))
		{
			RaycastScreenPoint(Input.mousePosition);
			if (HitDetected)
			{
				MapLocation mapLocation = CorrespondingMapLocation(Hit.transform);
				if(mapLocation != null)
				{
					MoveToLocation(mapLocation);
				}
			}
		}
		
		if (!m_IsMoving)
		{
			// Only one arrow key is handled per frame, with up taking priority over down, left and
			// right.
			if (Input.GetKey("up"))
			{
				TryMoveInDirection(DirectionEnum.Up);
			}
			else if (Input.GetKey("down"))
			{
				TryMoveInDirection(DirectionEnum.Down);
			}
			else if (Input.GetKey("left"))
			{
				TryMoveInDirection(DirectionEnum.Left);
			}
			else if (Input.GetKey("right"))
			{
				TryMoveInDirection(DirectionEnum.Right);
			}
		}
	}
	
	protected void TryMoveInDirection(DirectionEnum a_Direction)
	{
		List<MapConnection> neighborConnections = map.NeighborConnections(m_CurrentLocation);
		foreach (MapConnection neighborConnection in neighborConnections)
		{
			// A connection can be stored in either orientation, so the direction has to be read
			// from the side the marble is currently on.
			if (neighborConnection.mapLocation1 == m_CurrentLocation)
			{
				if (neighborConnection.direction1To2 == a_Direction && neighborConnection.Status == MapConnectionStatusEnum.Unlocked)
				{
					MoveToLocation(neighborConnection.mapLocation2);
					break;
				}
			}
			else
			{
				if (neighborConnection.direction2To1 == a_Direction && neighborConnection.Status == MapConnectionStatusEnum.Unlocked)
				{
					MoveToLocation(neighborConnection.mapLocation1);
					break;
				}
			}
		}
	}
	
	protected void MoveToLocation(MapLocation a_TargetLocation)
	{
		// Locked targets are ignored; only unlocked or completed locations can be reached.
		if(a_TargetLocation != null && (a_TargetLocation.status == MapLocationStatusEnum.Unlocked || a_TargetLocation.status == MapLocationStatusEnum.Completed))
		{
			if(m_CurrentLocation != a_TargetLocation)
			{
				List<MapLocation> path = map.ShortestPath(m_CurrentLocation, a_TargetLocation);
				
				if(path != null && path.Count > 1)
				{
					StartCoroutine(MoveAlongPath(path));
				}
				
				// The current location is updated at once, before the coroutine finishes, so later
				// input already measures from the target.
				m_CurrentLocation = a_TargetLocation;
			}
		}
	}
	
	/** <summary>
	  * This coroutine moves the map marble along a specific path.
	  * </summary>
	  * <param name="a_Path">
	  * A <see cref="List[MapLocation]"/>
	  * </param>
	  */
	
	protected IEnumerator MoveAlongPath(List<MapLocation> a_Path)
	{
		// Set before any frame yields so Update stops accepting input for the whole path.
		m_IsMoving = true;
		List<MapConnection> l_MapConnections = new List<MapConnection>();
		// A path of n locations gives n - 1 connections, one for each consecutive pair.
		for(int i = 0; i < a_Path.Count - 1; i++)
		{
			l_MapConnections.Add(map.MapConnectionBetweenLocations(a_Path[i], a_Path[i + 1]));
		}
		
		for (int i = 0; i < l_MapConnections.Count; i++)
		{
			MapConnection l_CurrentMapConnection = l_MapConnections[i];
			
			// Factor the spline parameters by the length of the spline so
			// that the spline has a total length of 1 as suggested by the 
			// described in the uSpline helper class Transition.
			float l_InverseSplineLength = 1.0f / l_CurrentMapConnection.Spline.LastControlPoint.T;
			
			// Verry important: check if the current map connection is written from 1 to 2 or from 2 to 1
			// because the move directions depend on it!!
			bool l_MoveForward;
			if (l_CurrentMapConnection.mapLocation1 == a_Path[i])
			{
				l_MoveForward = true;
			}
			else
			{
				l_MoveForward = false;
			}
			
			TransitionDelegate l_TransitionDelegate;
			// Only the first segment eases in and only the last eases out, so the marble does not
			// slow down at intermediate locations. The curve is mirrored when a segment runs
			// backwards.
			if(i == 0)
			{
				if(l_MoveForward)
				{
					l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.SmoothInLinearOut);
				}
				else
				{
					l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.LinearInSmoothOut);
				}		
			}
			else if(i == l_MapConnections.Count - 1)
			{
				if(l_MoveForward)
				{
					l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.LinearInSmoothOut);
				}
				else
				{
					l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.SmoothInLinearOut);
				}
			}
			else 
			{
				l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.LinearInOut);
			}	
		
				SplineEnumerator<SplineControlPointComponent> l_Enumerator = l_CurrentMapConnection.SplineEnumerator;
				if(l_MoveForward)
				{
					l_Enumerator.MoveToStart();
				}
				else
				{
					l_Enumerator.MoveToEnd();
				}
				float l_NativeT;
				// The 'l_NativeT' is in range of [0 1];
				l_NativeT = l_Enumerator.CurrentT * l_InverseSplineLength;
				
				while((l_MoveForward && !l_Enumerator.IsAtEnd()) || (!l_MoveForward && !l_Enumerator.IsAtStart()))
				{
					if (l_MoveForward)
					{
						// At 4 Ts per second on a spline of length 8, native t grows by 0.5 per
						// second, so each segment takes about 2 seconds whatever its length in T.
						l_NativeT += Time.deltaTime * m_TsPerSecond * l_InverseSplineLength;
					}
					else
					{
						l_NativeT -= Time.deltaTime * m_TsPerSecond * l_InverseSplineLength;
					}
					
					// Calculate the smoothed t to an actual
					// position on the path.
					float l_PreviousSmoothedT = l_Enumerator.CurrentT;
					float l_CurrentSmoothedT = l_TransitionDelegate(l_CurrentMapConnection.Spline.FirstControlPoint.T,
					                                                         l_CurrentMapConnection.Spline.LastControlPoint.T,
					                                                         l_NativeT);
										
					// The enumerator only moves by positive steps, so the absolute difference is
					// taken and the direction is chosen by MoveForward or MoveBackward.
					float l_SmoothedDeltaT = Mathf.Abs(l_PreviousSmoothedT - l_CurrentSmoothedT);
					
					
					if (l_MoveForward)
					{
						l_Enumerator.MoveForward(l_SmoothedDeltaT);
					}
					else
					{
						l_Enumerator.MoveBackward(l_SmoothedDeltaT);
					}
					
					Vector3 l_Direction = l_Enumerator.CurrentTangent;
					if(!l_MoveForward)
					{
						l_Direction = -l_Direction;
					}
					l_Direction.Normalize();			
				
					// Also move the transform along the path until
					// it reaches its end.
					
					SetPosition(l_Enumerator.CurrentPosition);
					// Waits one frame per step so the movement is spread over frames.
					yield return 0;
				}		
		}
		
		// Waits one more frame before releasing input, so the click that started the move cannot
		// start another move straight away.
		yield return 0;
		m_IsMoving = false;
	}
	
	protected MapLocation CorrespondingMapLocation(Transform a_Transform)
	{
		MapLocation l_MapLocation = null;
		Transform l_CurrentTransform = a_Transform;
		l_MapLocation = l_CurrentTransform.GetComponent<MapLocation>();
		// Walks up the parent chain, so a click on any child collider of a location still resolves
		// to that location; returns null if no ancestor has one.
		while(l_CurrentTransform.parent != null && l_MapLocation == null)
		{
			l_CurrentTransform = l_CurrentTransform.parent;
			l_MapLocation = l_CurrentTransform.GetComponent<MapLocation>();
		}
		
		return l_MapLocation;
	}
	
	protected void SetPosition(Vector3 a_Position)
	{
		// The offset is applied on every placement so the marble sits above the location rather
		// than at its pivot.
		m_CachedTransform.position = a_Position + positionOffset;
	}
	
	/** <summary>
	  * Displays debug buttons for changing the state of the current location.
	  * </summary>
	  */
	protected void OnGUI()
	{
		// These debug buttons rewrite the saved level status and reload the scene so the map
		// rebuilds from the stored state.
		if (m_CurrentLocation.isPlayableLevel)
		{
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			
			if (GUILayout.Button("Set as Just Completed"))
			{
				m_CurrentLocation.LevelStorage.LevelStatus = MapLocationStatusEnum.JustCompleted;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if (GUILayout.Button("Set as Locked"))
			{
				m_CurrentLocation.LevelStorage.LevelStatus = MapLocationStatusEnum.Locked;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if (GUILayout.Button("Lock all"))
			{
				Map l_Map = m_CurrentLocation.Map();
				foreach(MapLocation l_MapLocation in l_Map.MapLocations)
				{
					l_MapLocation.LevelStorage.LevelStatus = MapLocationStatusEnum.Locked;
				}
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if (GUILayout.Button("To Start Location"))
			{
				// Saved before the reload so Start reads level 1 when the scene loads again.
				CurrentLocationsStorage.CurrentLevel = 1;
				CurrentLocationsStorage.Save();
				Application.LoadLevel(Application.loadedLevel);
			}
			
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}
}
