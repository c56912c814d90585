using UnityEngine;

/// <summary>
/// Combines a relative contact point (physics with effects can be processed) and a collision
/// </summary>
public struct RelativeCollision
{
	/// <summary>
	/// Initializes a new instance of the <see cref="RelativeCollision"/> struct.
	/// </summary>
	/// <param name="a_RelativeContactPoint">the relative position in world space of the contact point</param>
	/// <param name="a_Collision">the collision</param>
	public RelativeCollision(Vector3 a_RelativeContactPoint, Collision a_Collision)
	{
		// Stores a contact offset from the object's position, not a local-space point; rotation is
		// not removed.
		relativeContactPoint = a_RelativeContactPoint;
		collision = a_Collision;
	}

	/// <summary>
	/// The relative contact point position in world space.
	/// </summary>
	public Vector3 relativeContactPoint;

	/// <summary>
	/// The collision itself (physics with effects can be processed)
	/// </summary>
	public Collision collision;
}
