using UnityEngine;

// Defines feather states.
public enum FeatherState 
{
	/// <summary>
	/// NeverCollected is the zero value, so unassigned fields start as NeverCollected.
	/// </summary>
	NeverCollected,
	JustCollectedInLevel,
	PreviouslyCollected
};
