using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A map connection is a connection between two map locations.
/// This connection can be directional, which means it can only be opened
/// from one location.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(LineMeshGenerator))]
public class MapConnection : SplineComponent
{
	#region Fields

	public MapLocation					mapLocation1;
	public MapLocation					mapLocation2;
	public DirectionEnum				direction1To2;
	public DirectionEnum				direction2To1;
	public bool							isDirectional;
	protected MapConnectionStatusEnum	m_Status;
	protected LineMeshGenerator			m_LineMeshGenerator;
	protected MeshFilter				m_MeshFilter;
	/// <summary>
	/// Set by Map.Initialize; the status setter and the animation read their settings from it.
	/// </summary>
	protected Map						m_Map;

	#endregion

	#region Properties

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Sets the map this instance belongs to.
	/// </summary>
	/// <value>The map this instance belongs to.</value>
	// -------------------------------------------------------------------
	public Map Map { set { m_Map = value; } }
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets the status of this map connection.
	/// </summary>
	/// <value>The status of this map connection.</value>
	// -------------------------------------------------------------------
	public MapConnectionStatusEnum Status
	{
		get
		{
			return m_Status;
		}
		set
		{
			// Call 'Start' if 'Start' is not already done
			if (m_MeshFilter == null)
			{
				Start();
			}		

			// Locked clears the mesh, Unlocked draws the full path, and any other value starts the
			// opening animation.
			if (value == MapConnectionStatusEnum.Locked)
			{
				// If the map connection is locked there is no mesh to show.
				m_MeshFilter.mesh = null;
			}
			else if (value == MapConnectionStatusEnum.Unlocked)
			{
				// Mark this map connection as unlocked, by generating the 
				// corresponding mesh.
				List<Vector3> points;
				points = SplineToLineMeshSupport.PointsOfSpline<SplineControlPointComponent>(transform, Spline, Spline.FirstControlPoint.T, Spline.LastControlPoint.T, m_Map.connectionSegmentCount);
				Vector3 normal = transform.InverseTransformDirection(Vector3.up).normalized;
				m_LineMeshGenerator.RecalculateMesh(points, m_Map.connectionLineWidth, normal);
				// Set calculated and generated mesh to pahase of connection
				m_MeshFilter.mesh = m_LineMeshGenerator.GeneratedMesh;
			}
			else
			{
				// Open the connection with an animation until it is unlocked, then
				// the connection is marked 'as unlocked'.
				StartCoroutine(OpenMapConnection());
			}

			// Stored after the mesh work; for an animated opening the animation sets Unlocked
			// itself when it ends.
			m_Status = value;
		}
	}

	#endregion

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Opens the map connection with an animation - shows the pathes
	///	between two map locations.
	/// </summary>
	// -------------------------------------------------------------------
	protected IEnumerator OpenMapConnection()
	{
		// Set for the whole animation; several paths opening together share this one flag.
		m_Map.IsUnlockingConnections = true;
		// Calculate the inverse of the 'connectionUnlockTime'
		float l_InverseTimeToOpen = 1f / m_Map.connectionUnlockTime;
		// Get rendering value transition
		TransitionDelegate l_TransitionDelegate = Transition.GetTransitionDelegate(TransitionEnum.SmoothInOut);
		// Fraction - from 0.0 to 1.0 - 
		float l_Value = 0f;
		float l_UsedValue;
		List<Vector3> l_Points;
		Vector3 l_Normal;

		// The path grows from whichever end was just completed; if that is not the first end, it
		// grows from the second end.
		if (mapLocation1.status == MapLocationStatusEnum.JustCompleted)
		{
			// Open connection from location 1 to location 2 - 
			// set value at the end to completion (1.0)
			while (l_Value < 1f)
			{
				// The progress can overshoot 1 on the last frame; the eased value maps it back
				// onto the spline's range.
				l_Value += Time.deltaTime * l_InverseTimeToOpen;
				l_UsedValue = l_TransitionDelegate(Spline.FirstControlPoint.T, Spline.LastControlPoint.T, l_Value);

				l_Points = SplineToLineMeshSupport.PointsOfSpline<SplineControlPointComponent>(transform, Spline, Spline.FirstControlPoint.T, l_UsedValue, m_Map.connectionSegmentCount);
				l_Normal = transform.InverseTransformDirection(Vector3.up).normalized;
				m_LineMeshGenerator.RecalculateMesh(l_Points, m_Map.connectionLineWidth, l_Normal);
				// Set calculated and generated mesh to path of connection			
				m_MeshFilter.mesh = m_LineMeshGenerator.GeneratedMesh;
                // The mesh changes each frame, so its bounds are recomputed for culling.
                m_MeshFilter.mesh.RecalculateBounds();
				yield return null;
			}
		}
		else
		{
			// Open connection from location 2 to location 1,
			// Only 'direction' is inverted
			while (l_Value < 1f)
			{
				l_Value += Time.deltaTime * l_InverseTimeToOpen;
				l_UsedValue = l_TransitionDelegate(Spline.LastControlPoint.T, Spline.FirstControlPoint.T, l_Value);

				l_Points = SplineToLineMeshSupport.PointsOfSpline<SplineControlPointComponent>(transform, Spline, Spline.LastControlPoint.T, l_UsedValue, m_Map.connectionSegmentCount);
				l_Normal = transform.InverseTransformDirection(Vector3.up).normalized;
				m_LineMeshGenerator.RecalculateMesh(l_Points, m_Map.connectionLineWidth, l_Normal);
				// Set calculated and generated mesh to path of connection			
				m_MeshFilter.mesh = m_LineMeshGenerator.GeneratedMesh;
                m_MeshFilter.mesh.RecalculateBounds();
				yield return null;
			}
		}
		// Change status in storage - and only then set it to unlocked
		// If the animation of transition is finished, mark the locations as unlocked
		if (mapLocation1.status == MapLocationStatusEnum.JustCompleted)
		{
			mapLocation1.LevelStorage.LevelStatus = MapLocationStatusEnum.Completed;
		}
		else if (mapLocation2.status == MapLocationStatusEnum.JustCompleted)
		{
			mapLocation2.LevelStorage.LevelStatus = MapLocationStatusEnum.Completed;
		}
		// Mark as unlocked
		if (mapLocation1.status == MapLocationStatusEnum.Locked)
		{
			mapLocation1.LevelStorage.LevelStatus = MapLocationStatusEnum.Unlocked;
		}
		else if (mapLocation2.status == MapLocationStatusEnum.Locked)
		{
			mapLocation2.LevelStorage.LevelStatus = MapLocationStatusEnum.Unlocked;
		}

		// Setting Unlocked draws the final full mesh.
		Status = MapConnectionStatusEnum.Unlocked;
		// The shared flag stays set while another path is still opening.
		m_Map.IsUnlockingConnections = m_Map.MapConnections.Exists(l_MapConnection => l_MapConnection.Status == MapConnectionStatusEnum.Unlocking);
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Starts this instance. Intializes the instance and draws the
	///	connection path if connection will not be unlocked.
	/// </summary>
	// -------------------------------------------------------------------
	protected override void Start()
	{
		// Get components
		m_LineMeshGenerator = GetComponent<LineMeshGenerator>();
		// Missing components are only logged; later status changes will throw on them.
		if (m_LineMeshGenerator == null)
		{
			Debug.LogError("'MapConnection' doesn't have a 'LineMeshGenerator' component!");
		}
		m_MeshFilter = GetComponent<MeshFilter>();
		if (m_MeshFilter == null)
		{
			Debug.LogError("'MapConnection' doesn't have a 'MeshFilter' component!");
		}
        // Call inherited start function
        base.Start();
		// Initialize spline
		Initialize();
	}

    public void ApplyMaterial(Material a_Material)
    {
        MeshRenderer l_MeshRenderer = GetComponent<MeshRenderer>();
        l_MeshRenderer.material = a_Material;
    }
}
