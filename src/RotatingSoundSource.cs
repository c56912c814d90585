using UnityEngine;

/// <summary>
/// Looping sound driven by the rigidbody's spin speed.
/// </summary>
public class RotatingSoundSource : PhysicalSoundSource<RotatingSoundSourceData>
{
	public RotatingSoundSource()
	{
	}

	/// <summary>
	/// Initializes this sound source.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		m_AudioSource.loop = true;
	}

	/// <summary>
	/// Stops the sound at the end of a level.
	/// </summary>
	protected void Update()
	{
		if (LevelManager.Instance != null && LevelManager.Instance.LevelState != LevelStateEnum.Run)
		{
			m_AudioSource.Stop();
		}
	}

	/// <summary>
	/// Updates the sound according to the objects rotation.
	/// </summary>
	/// <param name="a_PhysicalSoundSourceController">the controller for this sound source.</param>
	public void ProcessSound(PhysicalSoundSourceController a_PhysicalSoundSourceController)
	{
		//get the squared angle rotation speed
		float angularVelocity = a_PhysicalSoundSourceController.CachedRigidbody.angularVelocity.sqrMagnitude;

		//clamp the value
		if (angularVelocity > m_VelocityRange.UpperBorder)
		{
			// Clamps before the threshold test; the order does not matter unless the lower border
			// is above the upper one.
			angularVelocity = m_VelocityRange.UpperBorder;
		}

		//if the angle rotation is greater than a threshold
		if (angularVelocity > m_VelocityRange.LowerBorder)
		{
			//get pitch and volume for this velocity
			float pitch = m_VelocityToPitch.TransformValue(angularVelocity);
			float volume = m_VelocityToVolume.TransformValue(angularVelocity);

			//apply new values to the sound source
			m_AudioSource.pitch = pitch;
			m_AudioVolumeController.Volume = volume;

			if (!m_AudioSource.isPlaying)
			{
				m_AudioSource.Play();
			}
		} 
		else
		{
			//fade rotating sound out
			FadeRotatingSoundOut();
		}
	}

	/// <summary>
	/// Fadess the rotating sound out.
	/// </summary>
	protected void FadeRotatingSoundOut()
	{
		//if the sound is played
		if (m_AudioSource != null && m_AudioSource.isPlaying)
		{
			//get an exponential function by multiplying with the volume factor
			m_AudioVolumeController.Volume = m_AudioVolumeController.Volume * soundSourceData.rollOutFactor;

			//if the volume is to low stop the sound
			if (m_AudioVolumeController.Volume < soundSourceData.rollOutCut)
			{
				m_AudioSource.Stop();
			}
		}
	}
}
