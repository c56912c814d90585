using UnityEngine;

/// <summary>
/// Class to acknowledge a rolling of an object
/// e.g. a snow ball is behind an object
/// e.g. a snow ball is slowly pushed
/// => create a faked collision
/// </summary>
public class FakedRollingSoundCollision
{
	/// <summary>
	/// The layer of object which should cause a rolling sound
	/// </summary>
	public LayerMask layer;

	/// <summary>
	/// the relative velocity of the rolling object to itsself
	/// </summary>
	public Vector3 relativeVelocity;
}
