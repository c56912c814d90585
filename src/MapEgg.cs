using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Represents the <see cref="Map"/> egg which is moved on the map using keyboard input or
/// the mouse, the underlaying concept is that the egg moves along the paths defined in
/// <see cref="Map"/>, paths can (changed through script) be locked those paths therefore
/// restrict the movement
/// </summary>
public class MapEgg : FilteredCameraRaycast
{
	/// <summary>
	/// The radius of the sphere, used to calculate the translation of the sphere in the time passed despite
	/// the circumference and degree of rotation
	/// </summary>
	protected const float c_Radius = 0.8f;

	/// <summary>
	/// The map belonging to this instance of <see cref="MapEgg"/>
	/// </summary>
	protected Map m_Map;
	
	/// <summary>
	/// A position added to the position of the egg when it is moved (while rotation no influence),
	/// this was added due to systematic inaccuracies, which potentially lead to problems because
	/// the egg does not perfectly reach the middle position of the desired location
	/// </summary>
	public Vector3 positionOffset;

	/// <summary>
	/// The cached transform of the egg
	/// </summary>
	protected Transform m_CachedTransform;
	
	/// <summary>
	/// The cached reference of the figures <see cref="Rigidbody"/>
	/// </summary>
	protected Rigidbody m_CachedRigidbody;

	/// <summary>
	/// The position of the egg in the previous frame, used
	/// for rotations while moving
	/// </summary>
	protected Vector3 m_PreviousPosition;

	/// <summary>
	/// As the egg may move along a line it can be its current <see cref="MapLocation"/> if
	/// it is not on the line for itself
	/// </summary>
	protected MapLocation m_CurrentLocation;

	/// <summary>
	/// If the cuurent location is a <see cref="ChuckMapLocation"/> the property can also be used
	/// to handle <see cref="ChuckMapLocation"/> specific properties
	/// </summary>
	protected ChuckMapLocation m_CurrentChuckLocation;

	/// <summary>
	/// As the egg may move along a line it can be its current <see cref="MapLocation"/> if
	/// it is not on the line for itself
	/// </summary>
	protected MapLocation CurrentLocation
	{
		get
		{
			return m_CurrentLocation;
		}
		set
		{
			m_CurrentLocation = value;
			// The chuck reference is null whenever the location is not a ChuckMapLocation, so the
			// two fields are always set together.
			m_CurrentChuckLocation = m_CurrentLocation as ChuckMapLocation;
		}
	}

	/// <summary>
	/// If the cuurent location is a <see cref="ChuckMapLocation"/> the property can also be used
	/// to handle <see cref="ChuckMapLocation"/> specific properties
	/// </summary>
	public ChuckMapLocation CurrentChuckLocation
	{
		get
		{
			return m_CurrentChuckLocation;
		}
	}

	/// <summary>
	/// Indicates whether the egg is currently moving
	/// </summary>
	protected bool m_IsMoving;
	/// <summary>
	/// Indicates whether the egg is currently moving
	/// </summary>
	public bool IsMoving
	{
		get
		{
			return m_IsMoving;
		}
	}

	/// <summary>
	/// Determines how much path parameters 'ts' are normally advanced per real second (main factor of the 
	/// movement speed), relativly long path parameters (0 to 10) are assumed, so this parameter describes the
	/// speed between two locations as long as the locations are less than 10 units apart
	/// </summary>
	protected float m_TsPerSecond = 4.0f;

	/// <summary>
	/// FakedCollision used to play the rolling sound
	/// </summary>
	protected FakedRollingSoundCollision m_FakedCollision = new FakedRollingSoundCollision();
	/// <summary>
	/// All sounds the <see cref="m_FakedCollision"/> can evoke
	/// </summary>
	public LayerMask rollingSoundLayer;

	/// <summary>
	/// Contains the time since the last action happen in which the egg is idle
	/// </summary>
	protected float m_StartAnimationTimer;
	/// <summary>
	/// Time after that the player has to be idle for an animation to start
	/// </summary>
	public float startAnimationAfter = 5.0f;
	/// <summary>
	/// The egg has to fall below <see cref="epsilon"/> to be able to start an animation
	/// </summary>
	public float epsilon = 0.01f;
	/// <summary>
	/// Component of the egg that is responsible for the animations
	/// </summary>
	protected EggAnimation m_EggAnimation;
	/// <summary>
	/// True if the preparation has already started and is not finished
	/// </summary>
	protected bool m_IsPreparingAnimation;
	/// <summary>
	/// Time after an animation preparation is finished until the animation is started
	/// </summary>
	public float delayBetweenPreparationAndAnimation = 0.5f;
	/// <summary>
	/// Specifies the speed of an animation (can still be slowed down if the map is not accessable)
	/// </summary>
	public float animationSpeed = 1.5f;

	/// <summary>
	/// Called once on start
	/// </summary>
	protected override void Start()
	{
		base.Start();

		// We need a scene reference to the map
		m_Map = FindObjectOfType(typeof(Map)) as Map;
		if (m_Map == null)
		{
			Debug.LogError("'map' in 'MapFigureMover' is not allowed to be null!");
		}
		
		m_FakedCollision.layer = rollingSoundLayer;
		GetComponent<PhysicalSoundSourceController>().FakedCollisions.Add(m_FakedCollision);

		// The kinematic body is moved only through the transform, so physics never pushes the map
		// egg.
		m_CachedRigidbody = rigidbody;
		// Note that the rigidbodys position is set though it does not actually have an influence as it is kinematic
		m_CachedRigidbody.isKinematic = true;

		// Get the current location number
		int levelNumber = CurrentLocationsStorage.CurrentLevel;
		// Zero is read as "no level stored yet".
		if (levelNumber == 0)
		{
			// This can only happen if no level was set yet, so we simply pick the first level
			levelNumber = 1;
		}

		// Start position is the location that is linked to the current level
		CurrentLocation = m_Map.MapLocationOfLevel(levelNumber);
		m_CachedTransform = transform;
		// positionOffset is applied at every placement, both here and in SetPosition.
		m_CachedTransform.position = CurrentLocation.transform.position + positionOffset;
		m_PreviousPosition = m_CachedTransform.position;

		m_EggAnimation = GetComponentInChildren<EggAnimation>();
		m_EggAnimation.SetAnimationSpeed(animationSpeed);
		m_EggAnimation.PlayDefaultAnimation();
	}

	/// <summary>
	/// Called once per frame
	/// </summary>
	protected void Update()
	{
		// Player movement is o-limitted while the game is running and the map is not unlocking
		if (MapManager.Instance.MapState == MapState.MapNavigation && !m_Map.IsUnlockingConnections)
		{
			// Input
			bool l_HasDirectionInput = Input.GetKey("up") || Input.GetKey("down") || Input.GetKey("left") || Input.GetKey("right");
			bool l_HasMouseInput = Input.GetButton("Fire1");

			// Mouse clicks on a location
			MapLocation destinationLocation = null;
			if (l_HasMouseInput)
			{
				RaycastScreenPoint(Input.mousePosition);
				if (HitDetected)
				{
					destinationLocation = CorrespondingMapLocation(Hit.transform);
					if (destinationLocation != null)
					{
						// Clicking the current location loads its level
						if (destinationLocation == m_CurrentLocation)
						{
							if (!IsMoving)
							{
								// The level is loaded only while the egg is standing still. During
								// a move CurrentLocation already holds the target.
								SceneLookupManager.Instance.LoadLevel(CurrentLocationsStorage.CurrentMap, m_CurrentLocation.levelNumber);
							}
						}
						else if (!IsMoving)
						{
							// While the egg moves, a click on another location is ignored.
							MoveToLocation(destinationLocation);
						}
					}
				}
			}

			// Possible animation interrupxtion
			if (m_EggAnimation.IsAnimating || m_IsPreparingAnimation)
			{
				if (l_HasDirectionInput || destinationLocation != null)
				{
					m_EggAnimation.LeaveAnimation();
					if (!m_IsMoving)
					{
						// Coroutines are stopped only when the egg is not moving, so a path
						// movement is never cut off.
						StopAllCoroutines();
						m_IsPreparingAnimation = false;
					}
				}
			}

			// If no movement is performed yet, check for inputs
			if (!m_IsMoving)
			{
				// The same click may already have started a move above, and this calls
				// MoveToLocation again. Because CurrentLocation already equals the target, that
				// second call does nothing.
				if (destinationLocation != null)
				{
					MoveToLocation(destinationLocation);
				}

				// Keyboard inputs (direct location connection destination is asumed)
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
			
			// Update animation timer
			if (m_IsMoving || m_EggAnimation.IsAnimating)
			{
				m_StartAnimationTimer = 0;
			}
			else
			{
				m_StartAnimationTimer += Time.deltaTime;
			}

			// Animation detection
			if (startAnimationAfter < m_StartAnimationTimer)
			{
				if (!ReadyForAnimation())
				{
					if (!m_IsPreparingAnimation)
					{
						StartCoroutine(PrepareAnimation());
					}
				}
				else
				{
					m_EggAnimation.PlayDefaultAnimation();
				}
			}

			// Used for rotation
			if (!m_IsMoving)
			{
				// While the egg stands still the previous position follows it, so the rolling
				// sound velocity is zero.
				m_PreviousPosition = m_CachedTransform.position;
			}

			// Update the faked collision velocity (rolling sound loudness)
			m_FakedCollision.relativeVelocity = m_CachedTransform.position - m_PreviousPosition;
		}
	}

	/// <summary>
	/// Tries to move the figure in a given direction using the <see cref="Map"/> as source for directions and paths
	/// </summary>
	/// <param name="a_Direction">The direction in which the figure should try to move</param>
	protected void TryMoveInDirection(DirectionEnum a_Direction)
	{
		// Only unlocked connections are followed. The first connection that matches the direction
		// wins.
		List<MapConnection> neighborConnections = m_Map.NeighborConnections(CurrentLocation);
		foreach (MapConnection mapConnection in neighborConnections)
		{
			if (mapConnection.mapLocation1 == CurrentLocation)
			{
				if (mapConnection.direction1To2 == a_Direction && mapConnection.Status == MapConnectionStatusEnum.Unlocked)
				{
					MoveToLocation(mapConnection.mapLocation2);
					break;
				}
			}
			else  // mapConnection.mapLocation2 == m_CurrentLocation
			{
				if (mapConnection.direction2To1 == a_Direction && mapConnection.Status == MapConnectionStatusEnum.Unlocked)
				{
					MoveToLocation(mapConnection.mapLocation1);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Tries to move the figure to the given <see cref="MapLocation"/>s by using a path finding algorithm
	/// </summary>
	/// <param name="a_TargetLocation">The <see cref="MapLocation"/> to where a path should be found</param>
	protected void MoveToLocation(MapLocation a_TargetLocation)
	{
		if (a_TargetLocation != null)
		{
			if (a_TargetLocation.status == MapLocationStatusEnum.Unlocked || a_TargetLocation.status == MapLocationStatusEnum.Completed)
			{
				if (CurrentLocation != a_TargetLocation)
				{
					List<MapLocation> path = m_Map.ShortestPath(CurrentLocation, a_TargetLocation);
					// A path of one or no locations, or no path at all, means no movement, and
					// CurrentLocation stays where the egg is.
					if (path != null && path.Count > 1)
					{
						StartCoroutine(MoveAlongPath(path));
						// CurrentLocation is updated at the start of the move, before the egg arrives.
						CurrentLocation = a_TargetLocation;
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves the figure along a path of <see cref="MapLocation"/> using the spline formula determined by
	/// the translation between two <see cref="MapLocation"/> through spline control points
	/// </summary>
	/// <param name="a_Path">The path the figure should follow</param>
	protected IEnumerator MoveAlongPath(List<MapLocation> a_Path)
	{
		m_IsMoving = true;

		// Extract the connections
		List<MapConnection> l_MapConnections = new List<MapConnection>();
		for (int i = 0; i < a_Path.Count - 1; ++i)
		{
			l_MapConnections.Add(m_Map.MapConnectionBetweenLocations(a_Path[i], a_Path[i + 1]));
		}

		// Follow all connections
		for (int currentConnection = 0; currentConnection < l_MapConnections.Count; ++currentConnection)
		{
			// Current connection
			MapConnection l_CurrentMapConnection = l_MapConnections[currentConnection];
			// T is assumed to start at zero, so the last control point's T is the spline length. A
			// length of zero would make this infinite.
			float l_InverseSplineLength = 1.0f / l_CurrentMapConnection.Spline.LastControlPoint.T;

			// Move forward or backward on the connection?
			bool l_MoveForward;
			// The connection runs from mapLocation1 to mapLocation2, so leaving from mapLocation1
			// means moving forward.
			if (l_CurrentMapConnection.mapLocation1 == a_Path[currentConnection])
			{
				l_MoveForward = true;
			}
			else
			{
				l_MoveForward = false;
			}

			// Current transition type
			TransitionDelegate l_TransitionDelegate;
			// Only the path's first and last segments ease in or out. The choice of easing
			// direction is flipped when a segment is traversed backwards, because T runs against
			// the direction of travel.
			if (currentConnection == 0)
			{
				if (l_MoveForward)
				{
					l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.SmoothInLinearOut);
				}
				else
				{
					l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.LinearInSmoothOut);
				}
			}
			else if (currentConnection == l_MapConnections.Count - 1)
			{
				if (l_MoveForward)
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

			// Local variables
			SplineEnumerator<SplineControlPointComponent> l_Enumerator = l_CurrentMapConnection.SplineEnumerator;
			if (l_MoveForward)
			{
				l_Enumerator.MoveToStart();
			}
			else
			{
				l_Enumerator.MoveToEnd();
			}
			float l_NativeT = l_Enumerator.CurrentT * l_InverseSplineLength;

			while ((l_MoveForward && !l_Enumerator.IsAtEnd()) || (!l_MoveForward && !l_Enumerator.IsAtStart()))
			{
				// Translation can be really fast on long distances because we wnat to be independent of 'Time.deltaTime'
				if (l_MoveForward)
				{
					// The speed in T is constant. With 4 Ts per second, a spline 10 long takes 2.5
					// s before easing.
					l_NativeT += Time.deltaTime * m_TsPerSecond * l_InverseSplineLength;
				}
				else
				{
					l_NativeT -= Time.deltaTime * m_TsPerSecond * l_InverseSplineLength;
				}
				float l_PreviousSmoothedT = l_Enumerator.CurrentT;
				float l_CurrentSmoothedT = l_TransitionDelegate(
					l_CurrentMapConnection.Spline.FirstControlPoint.T,
					l_CurrentMapConnection.Spline.LastControlPoint.T,
					l_NativeT);
				// Only the change in the eased T drives the enumerator, so the enumerator steps by
				// the difference from the eased position.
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
				if (!l_MoveForward)
				{
					l_Direction = -l_Direction;
				}
				l_Direction.Normalize();
				SetPosition(l_Enumerator.CurrentPosition);
				
				// The tangent direction computed above is not used to place the egg. Position and
				// rolling rotation come from SetPosition.
				yield return 0;
			}
		}
		yield return 0;
		m_IsMoving = false;
	}

	/// <summary>
	/// Tries to return the current <see cref="MapLocation"/>, starting from the given <see cref="Transform"/>
	/// </summary>
	/// <param name="a_Transform">The root transform, can either be a location or a child of a location</param>
	/// <returns>The <see cref="MapLocation"/></returns>
	protected MapLocation CorrespondingMapLocation(Transform a_Transform)
	{
		MapLocation l_CurrentMapLocation = null;

		Transform l_CurrentTransform = a_Transform;
		// This walks up through the parents until a MapLocation is found. When the root is reached
		// without a match, the result is null or the root's own component.
		for (l_CurrentMapLocation = l_CurrentTransform.GetComponent<MapLocation>(); (l_CurrentTransform.parent != null) && (l_CurrentMapLocation == null); l_CurrentTransform = l_CurrentTransform.parent, l_CurrentMapLocation = l_CurrentTransform.GetComponent<MapLocation>())
		{ }

		return l_CurrentMapLocation;
	}

	/// <summary>
	/// Sets the figure position to the given parameter, automatically calculates
	/// a rotation based on 'm_PreviousPosition' and the new position along the passed axis
	/// </summary>
	/// <param name="a_Position">Position to which the figure should be set</param>
	protected void SetPosition(Vector3 a_Position)
	{
		// Ignore 'm_CachedTransform.position != m_PreviousPosition', because the update (not fixed update)
		// may not be called equally often as the actual new position is set (more rarely than an actual update)
		m_PreviousPosition = m_CachedTransform.position;

		// Calculate new position before calculating the rotation, because we rotate around the new position
		m_CachedTransform.position = a_Position + positionOffset;

		// Calculate new rotation by using the length of the new position - previous position vector,
		// which determines how much the sphere rotates combined per frame
		Vector3 l_Translation = m_CachedTransform.position - m_PreviousPosition;
		float l_Magnitude = l_Translation.magnitude;
		if (l_Magnitude > 0.0f)
		{
			// Crossing the travel direction with down gives the horizontal axis perpendicular to
			// the motion.
			Vector3 l_RotationAxis = Vector3.Cross(l_Translation, Vector3.down);

			// Arc length over circumference, times 360. Moving 0.8 * 2π ≈ 5.03 units gives one
			// full turn.
			float l_Degree = (360.0f * l_Magnitude) / (2 * Mathf.PI * c_Radius);

			m_CachedTransform.Rotate(l_RotationAxis, l_Degree, Space.World);
		}
	}

	/// <summary>
	/// Determines whether the egg is ready for animation or whether it has to wait
	/// </summary>
	/// <returns>True if the egg is ready for animation and false if not</returns>
	protected bool ReadyForAnimation()
	{
		// The rotation should be normalized to start an animation
		return Quaternion.Angle(m_CachedTransform.rotation, Quaternion.identity) < 1.0f;
	}

	/// <summary>
	/// Prepares the animation by resetting the rotation to zero
	/// </summary>
	protected IEnumerator PrepareAnimation()
	{
		// Initialize
		m_IsPreparingAnimation = true;
		m_EggAnimation.PlayPrepareAnimationSound();

		Quaternion l_StartRotation = m_CachedTransform.rotation;
		Quaternion l_TargetRotation = Quaternion.identity;

		float l_Value = 0;
		float l_InverseDuration = 1 / m_EggAnimation.prepareAnimationAudio.length;
		while (l_Value < 1)
		{
			// Unlike the level egg, this uses scaled time, so it stops while timeScale is zero.
			l_Value += Time.deltaTime * l_InverseDuration;
			m_CachedTransform.rotation = Quaternion.Lerp(l_StartRotation, l_TargetRotation, l_Value);
			yield return null;
		}
		m_CachedTransform.rotation = Quaternion.identity;
		yield return new WaitForSeconds(delayBetweenPreparationAndAnimation);
		
		m_IsPreparingAnimation = false;
	}
}
