using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets the player select between several preconfigured maps.
/// </summary>
public class MapSelector : MonoBehaviour
{
	#region Fields

	public GameObject					mapPrefab;
	public Material[]					mapMaterials;
	public Material						lockedMaterial;
	public float						radius = 2f;
	/// <summary>
	/// Degrees of the circle left empty; the maps share the rest.
	/// </summary>
	public float						endAngle = 90f;
	public float						transitionTime = 1f;
	public TransitionEnum				transition;
	protected TransitionDelegate		m_TransitionDelegate;
	/// <summary>
	/// One-based map number, matching the map numbers used in storage.
	/// </summary>
	protected int						m_CurrentMap;
	protected Transform					m_CachedTransform;
	protected float						m_DeltaAngle;
	protected bool						m_IsMoving;
	protected List<Transform>			m_Transforms = new List<Transform>();
	protected List<MapStatusStorage>	m_MapStatusList = new List<MapStatusStorage>();

	#endregion

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Calculate the angle of a map around its parent.
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="i">The one indexed map number.</param>
	// -------------------------------------------------------------------
	protected float AngleOfSelectableMap(int i)
	{
		// Map 1 sits at 0 degrees, e.g. with a step of 90, map 3 sits at 180.
		return m_DeltaAngle * (i - 1);
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Calculates the quaternion of a map - and orientation.
	/// </summary>
	/// <returns>The quaternion.</returns>
	/// <param name="i">The one indexed map number.</param>
	// -------------------------------------------------------------------
	protected Quaternion QuaternionOfSelectableMap(int i)
	{
		Quaternion l_Quaternion = Quaternion.Euler(0, AngleOfSelectableMap(i), 0);
		return l_Quaternion;
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Inits the transition - puts the maps in the parents circle,
	///	and initializes variables.
	/// </summary>
	// -------------------------------------------------------------------
	protected void Start()
	{
		// Check properties
		if (mapPrefab == null)
		{
			Debug.LogError("'mapPrefab' is not allowed to be 'null'!");
		}
		// An empty array is only logged; the division below would then give infinity.
		if (mapMaterials.Length == 0)
		{
			Debug.LogError("There has to be at least one material in 'mapMaterials'!");
		}
		if (radius <= 0)
		{
			Debug.LogError("'radius' has to be positive!");
		}
		// Cache transform
		m_CachedTransform = transform;
		// Calculate angle between slots in circle
		m_DeltaAngle = (360 - endAngle) / mapMaterials.Length;
		// Arrange maps below this one in a circle
		for (int i = 0; i < mapMaterials.Length; ++i)
		{
			// Calculate the angle / position of the map in circle
			float l_Angle = AngleOfSelectableMap(i + 1) * Mathf.Deg2Rad;
			// Calculate x and y position of that location
			float l_X = Mathf.Sin(l_Angle) * radius;
			// Angle 0 puts a map at (0, 0, -radius), in front along negative z.
			float l_Y = -Mathf.Cos(l_Angle) * radius;
			// Create position of map
			Vector3 l_Position = new Vector3(l_X, 0, l_Y);
			
			// Create une instance of icon object
			GameObject l_MapSelector = (GameObject)Instantiate(mapPrefab);
			// Add and set object to circle
			l_MapSelector.transform.position = l_Position;
			// Position is set in world space before parenting, so it assumes this object is at the
			// origin.
			l_MapSelector.transform.parent = m_CachedTransform;
			// Get renderer
			Renderer l_Renderer = l_MapSelector.GetComponentInChildren<Renderer>();
			// Get status of maps that
			MapStatusStorage l_MapStatusStorage = new MapStatusStorage(CurrentLocationsStorage.CurrentSlot, i + 1);
			m_MapStatusList.Add(l_MapStatusStorage);
			
		    // Set material according status; a map whose status was never stored counts as locked
			if (l_MapStatusStorage.MapStatus <= MapStatusEnum.Locked)
			{
				l_Renderer.material = lockedMaterial;
			}
			else
			{
				l_Renderer.material = mapMaterials[i];
			}
			// Add transform to transform list
			m_Transforms.Add(l_MapSelector.transform);
		}
		
		// The saved map must be between 1 and the map count, or the status lookups in OnGUI go out
		// of range.
		m_CurrentMap = CurrentLocationsStorage.CurrentMap;
		// Set map parent rotation to slot of last or initial map
		m_CachedTransform.rotation = QuaternionOfSelectableMap(m_CurrentMap);
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Draws the controls - and handles user interface.
	/// </summary>
	// -------------------------------------------------------------------
	protected void OnGUI()
	{
		// The buttons are hidden while the ring turns, so a second turn cannot start.
		if (!m_IsMoving)
		{
			// Begin area
			GUILayout.BeginArea(new Rect(0.0f, Screen.height * 0.75f, Screen.width, Screen.height * 0.25f));
			// Add flexible space at top
			GUILayout.FlexibleSpace();
			
			// Begin horizontal alignment
			GUILayout.BeginHorizontal();
			
			// Flexible space at left
			GUILayout.FlexibleSpace();
			// Add '<-' button for selecting the previous map
			if (GUILayout.Button("<-"))
			{
				m_CurrentMap = m_CurrentMap - 1;
			
				// Going left from map 1 wraps to the last map.
				if (m_CurrentMap < 1)
				{
					m_CurrentMap = m_Transforms.Count;
				}
			
				StartCoroutine(MoveToSelectableMap(m_CurrentMap));
			}
			// Add 'Select'button for load the selected map
			if (m_MapStatusList[m_CurrentMap - 1].MapStatus > MapStatusEnum.Locked &&
			    GUILayout.Button("Select") &&
				m_MapStatusList[m_CurrentMap - 1].MapStatus > MapStatusEnum.Locked)
			{
				SceneLookupManager.Instance.LoadMap(m_CurrentMap);
			}
			// Add '->' button for selecting the next map
			if (GUILayout.Button("->"))
			{
				m_CurrentMap = m_CurrentMap + 1;

				// Going right from the last map wraps to map 1.
				if (m_CurrentMap > m_Transforms.Count)
				{
					m_CurrentMap = 1;
				}

				StartCoroutine(MoveToSelectableMap(m_CurrentMap));
			}
			// Flexible space at right
			GUILayout.FlexibleSpace();
			
			// End horizontal alignment
			GUILayout.EndHorizontal();
			// Add flexible space at bottom
			GUILayout.FlexibleSpace();
			// End area
			GUILayout.EndArea();
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Moves to selectable map - performing a transition to slerped
	///	rotation between current rotation and the rotaionon of the map to
	///	select.
	/// </summary>
	/// <returns>The to selectable map.</returns>
	/// <param name="a_map">The map to move to.</param>
	// -------------------------------------------------------------------
	protected IEnumerator MoveToSelectableMap(int a_map)
	{
		// Delta time
		float l_DeltaTime = 0f;
		// Inverse TransitionTime - faster calculation with multiplication
		float l_Factor = 1f / transitionTime;
		// Get TransitionDelegate
		m_TransitionDelegate = Transition.GetTransitionDelegate(transition);
		// 'from' is actual map angle
		Quaternion l_From = m_CachedTransform.rotation;
		// 'to' ist the map angle to rotate to
		Quaternion l_To = QuaternionOfSelectableMap(a_map);

		// There is a transition, where the input is not handled - see 'OnGUI'
		m_IsMoving = true;

		// Time-based: the loop ends when elapsed time reaches the transition time.
		while (true)
		{
			// Add time for transition
			l_DeltaTime += Time.deltaTime;
			// Calculate transition value, 0.0f is beginning of transition,
			// 1.0f is end
			float l_value = l_DeltaTime * l_Factor;

			if (l_value >= 1f)
			{
				// End of transition is reached - set to selectable map angle
				m_CachedTransform.rotation = l_To;
				// All maps / children of parent are standing up in original rotation
				RotateMaps();
				break;
			}

			// Get slerped value
			float l_SmoothedValue = m_TransitionDelegate(0f, 1f, l_value);
			// Get interpolated angle / rotation between from and to
			Quaternion l_Rotation = Quaternion.Lerp(l_From, l_To, l_SmoothedValue);
			// Apply angle / rotation for frame
			m_CachedTransform.rotation = l_Rotation;
			// All maps / children of parent are standing up in original rotation
			RotateMaps();
			yield return 0;
		}

		m_IsMoving = false;
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Check all maps / children of the parent, standing up.
	/// </summary>
	// -------------------------------------------------------------------
	protected void RotateMaps()
	{
		foreach (Transform mapTransform in m_Transforms)
		{
			// Each map is reset to world identity after every turn so it stays upright and faces
			// the same way.
			mapTransform.rotation = Quaternion.identity;
		}
	}
}
