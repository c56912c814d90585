using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Locks one translation axis through a ConfigurableJoint. It reuses a joint already on the object,
/// so it can share one with LockAxisRotation.
/// </summary>
public class LockAxisMotion : MonoBehaviour
{
	public AxisEnum axis;

	protected ConfigurableJoint m_ConfigurableJoint;

	protected void Start()
	{
		m_ConfigurableJoint = GetComponent<ConfigurableJoint>();
		if( m_ConfigurableJoint == null )
		{
			m_ConfigurableJoint = gameObject.AddComponent<ConfigurableJoint>();
		}
		
		m_ConfigurableJoint.anchor = Vector3.zero;
		// Any value other than x or y locks z.
		if( axis == AxisEnum.x )
		{
			m_ConfigurableJoint.xMotion = ConfigurableJointMotion.Locked;
		}
		else if( axis == AxisEnum.y )
		{
			m_ConfigurableJoint.yMotion = ConfigurableJointMotion.Locked;
		}
		else
		{
			m_ConfigurableJoint.zMotion = ConfigurableJointMotion.Locked;
		}
		// The locked axis is a world axis, not the object's local one.
		m_ConfigurableJoint.configuredInWorldSpace = true;
	}
}

public class LockAxisRotation : MonoBehaviour
{
	public AxisEnum axis;
	
	protected ConfigurableJoint m_ConfigurableJoint;
	
	protected void Start()
	{
		m_ConfigurableJoint = GetComponent<ConfigurableJoint>();
		if( m_ConfigurableJoint == null )
		{
			m_ConfigurableJoint = gameObject.AddComponent<ConfigurableJoint>();
		}
		
		m_ConfigurableJoint.anchor = Vector3.zero;
		if( axis == AxisEnum.x )
		{
			m_ConfigurableJoint.angularXMotion = ConfigurableJointMotion.Locked;
		}
		else if( axis == AxisEnum.y )
		{
			m_ConfigurableJoint.angularYMotion = ConfigurableJointMotion.Locked;
		}
		else
		{
			m_ConfigurableJoint.angularZMotion = ConfigurableJointMotion.Locked;
		}
		m_ConfigurableJoint.configuredInWorldSpace = true;
	}
}

/// <summary>
/// centerOfMass is in the rigidbody's local space and replaces the value Unity computes from the
/// colliders.
/// </summary>
public class SetCenterOfMass : MonoBehaviour
{
	public Vector3 centerOfMass;

	protected void Start()
	{
		rigidbody.centerOfMass = centerOfMass;
	}
}

public class StaticBoxColliderCombiner : MonoBehaviour
{
	public string boxColliderName = "GroundCollider";
	
	public float mergeEpsilon = 0.1f;
	
	protected void Start()
	{
		CombineStaticBoxColliders();
	}
	
	// Merges static box colliders that have the same layer, physics material, and have extruding axis of same length, and relying next to each other (orientation is also considered).
	// This is useful for smoothing character movement (when jumps are limited to a single orientation), because small gaps between box colliders won't be an issue any more.
	protected void CombineStaticBoxColliders()
	{
		// Find all box colliders.
		BoxCollider[] boxes = GameObject.FindObjectsOfType( typeof(BoxCollider) ) as BoxCollider[];
		
		// Convert to a list of static ground collider box colliders only.
		List<BoxCollider> boxesList = new List<BoxCollider>();
		foreach( BoxCollider b in boxes )
		{
			// Matches on the GameObject name only, not on tag or layer.
			if( b.name == boxColliderName )
				boxesList.Add( b );
		}
		
		// Merge box colliders using simple O(n^2) algorithm.
		bool hasMerged = false;
		// A restart is still due when the merge came at the last entry.
		for( int i = 0; i < boxesList.Count || hasMerged; ++i )
		{
			// Restart the quest if there might be opportunities for more efficient layering *)
			if( hasMerged )
			{
				i = 0;
				hasMerged = false;
			}
			
			BoxCollider box1 = boxesList[i];
			// Side points use the local x extent of ±0.5. Each box is therefore taken to fill its
			// object's unit cube, and only x is lengthened.
			Transform transform1 = box1.transform;
			
			// Box side1.
			Vector3 box1side1 = transform1.TransformPoint( 0.5f * Vector3.left );
			
			// Box side2.
			Vector3 box1side2 = transform1.TransformPoint( 0.5f * Vector3.right );
			
			// World-space orientation.
			Quaternion orientation1 = transform1.rotation;
			
			// Local space scale.
			Vector3 scale1 = transform1.localScale;
			
			foreach( BoxCollider box2 in boxesList )
			{
				Transform transform2 = box2.transform;
				Quaternion orientation2 = transform2.rotation;
				Vector3 scale2 = transform2.localScale;
				
				// Only x grows in a merge, so y and z scale must already match.
				if( box1.gameObject.layer == box2.gameObject.layer
					&& box1.sharedMaterial == box2.sharedMaterial
					&& Mathf.Approximately( scale1.y, scale2.y )
					&& Mathf.Approximately( scale1.z, scale2.z ) )
				{
					// Check that the orientations feel similar enough.
					float orientationDiff = Quaternion.Angle( orientation1, orientation2 );
					// Quaternion.Angle is in degrees, so mergeEpsilon acts as degrees here and as
					// world units in the distance test.
					if( Mathf.Abs( orientationDiff ) < mergeEpsilon )
					{
						// Check that the box colliders would really be right next to each other.
						Vector3 box2side1 = transform2.TransformPoint( 0.5f * Vector3.left );
						Vector3 box2side2 = transform2.TransformPoint( 0.5f * Vector3.right );
					
						// dist1 catches box2 on box1's -x side, dist2 on its +x side.
						float dist1 = Vector3.Distance( box1side1, box2side2 );
						float dist2 = Vector3.Distance( box1side2, box2side1 );
					
						if( dist1 < mergeEpsilon || dist2 < mergeEpsilon )
						{
							// Merge box2 into box1.
							float totalScaleX = scale1.x + scale2.x;
						
							// Weighting by width keeps the outer ends in place. Box1 at x 0 with
							// width 2 and box2 at x 1.5 with width 1 give width 3 centred at 0.5,
							// spanning -1 to 2.
							float ratio1 = scale1.x / totalScaleX;
							float ratio2 = scale2.x / totalScaleX;
						
							Vector3 newPosition = ratio1 * transform1.position
								+ ratio2 * transform2.position;
							transform1.position = newPosition;
							transform1.localScale = new Vector3( totalScaleX, scale1.y, scale1.z );
							
							// We don't need the box2 game object any more.
							Destroy( box2.gameObject );
							
							boxesList.Remove( box2 );
							
							// Move the box1 to the end of the list to get impact on the nearest boxes.
							// The idea is to cluster nearby boxes more effectively
							// (there won't be conflicting situations where the "same boxes" would needlessly overlap each other).
							boxesList.Remove( box1 );
							boxesList.Add( box1 );
							
							// We made some progress, restart.
							hasMerged = true;
							// Leaving the foreach is required: boxesList was changed above, and
							// resuming its enumeration would throw.
							break;
						}
					}
				}
			}
		}
	}
}
