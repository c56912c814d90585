using System;
using UnityEngine;

/// <summary>
/// Stores all variables for a PhysicalSoundSource object.
/// </summary>
[Serializable]
public abstract class PhysicalSoundSourceData
{
	/// <summary>
	/// The layers of relevant objects.
	/// </summary>
	public LayerMask layerMask;

	/// <summary>
	/// the audio clip to play
	/// </summary>
	public AudioClip clip;

	/// <summary>
	/// Range minimum: lowest value with sound (other values does not make sound)
	/// </summary>
	public float lowerVelocity;
	/// <summary>
	/// Speeds above this are clamped to it, so pitch and volume stop rising past it.
	/// </summary>
	public float upperVelocity = 10;

	/// <summary>
	/// pitch range
	/// </summary>
	public float lowerPitch;
	public float upperPitch = 10;

	/// <summary>
	/// volume range
	/// </summary>
	public float lowerVolume;
	public float upperVolume = 10;

	/// <summary>
	/// the odd rolloff (custom causes the usage of the customRolloffAudioSource)
	/// </summary>
	public AudioRolloffMode rolloffMode = AudioRolloffMode.Linear;

	/// <summary>
	/// This audio source is only used if the rolloffMode is Custom
	/// </summary>
	public GameObject customRolloffAudioSource;
}
