using System;
using UnityEngine;

/// <summary>
/// Storage for rotating sound source settings. Similar to the rolling sound source storage.
/// </summary>
[Serializable]
public class RotatingSoundSourceData : PhysicalSoundSourceData
{
	/// <summary>
	/// The roll out factor.
	/// </summary>
	public float rollOutFactor = 1.0f;

	/// <summary>
	/// The roll out cut.
	/// </summary>
	public float rollOutCut = 0.1f;
}
