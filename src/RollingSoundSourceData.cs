using System;
using UnityEngine;

/// <summary>
/// Data class for rolling sound sources storing the roll out variables.
/// </summary>
[Serializable]
public class RollingSoundSourceData : PhysicalSoundSourceData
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
