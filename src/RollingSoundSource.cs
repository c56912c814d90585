using UnityEngine;
/// <summary>
/// Calculates the new sound for rolling objects (e.g. snow balls, snow swiches).
/// </summary>
public class RollingSoundSource : PhysicalSoundSource<RollingSoundSourceData>
{
	public RollingSoundSource()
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
			// Stops the loop as soon as the level state leaves Run, whatever the physics says.
			m_AudioSource.Stop();
		}
	}

	/// <summary>
	/// Converts the rolling collisions (or the faked collisions) to a new pitch and volume for the attached sound source.
	/// </summary>
	/// <param name="a_PhysicalSoundSourceController">A_ physical sound source controller.</param>
	public void ProcessSound(PhysicalSoundSourceController a_PhysicalSoundSourceController)
	{
		//calculate pitch and volume for all relevant contact points
		bool isPlaying = false;
		foreach (RelativeCollision rollingCollision in a_PhysicalSoundSourceController.Collisions)
		{
			if (IsValidLayer(rollingCollision.collision.gameObject.layer))
			{
				float value = rollingCollision.collision.relativeVelocity.magnitude;
				//if it is greater than a very low border it should make a sound
				if (value > m_VelocityRange.LowerBorder)
				{
					if (value > m_VelocityRange.UpperBorder)
					{
						value = m_VelocityRange.UpperBorder;
					}
					float pitch = m_VelocityToPitch.TransformValue(value);
					float volume = m_VelocityToVolume.TransformValue(value);

					m_AudioSource.pitch = pitch;
					m_AudioVolumeController.Volume = volume;

					if (!m_AudioSource.isPlaying)
					{
						m_AudioSource.Play();
					}
					isPlaying = true;
					// The first contact on a valid layer that is fast enough sets pitch and
					// volume; any later contacts are ignored.
					break;
				}
			}
		}

		if (!isPlaying)
		{
			foreach (FakedRollingSoundCollision rollFakedCollision in a_PhysicalSoundSourceController.FakedCollisions)
			{
				// Compares two masks, so any shared layer counts.
				if ((soundSourceData.layerMask.value & rollFakedCollision.layer.value) != 0)
				{
					float value = rollFakedCollision.relativeVelocity.magnitude;

					//if it is greater than a very low border it should make a sound
					if (value > m_VelocityRange.LowerBorder)
					{
						if (value > m_VelocityRange.UpperBorder)
						{
							value = m_VelocityRange.UpperBorder;
						}
						float pitch = m_VelocityToPitch.TransformValue(value);
						float volume = m_VelocityToVolume.TransformValue(value);
						// Faked rolling gets 100 times the mapped volume; for example, a mapped
						// 0.5 becomes 50.
						volume *= 100.0f;

						m_AudioSource.pitch = pitch;
						m_AudioVolumeController.Volume = volume;

						if (!m_AudioSource.isPlaying)
						{
							m_AudioSource.Play();
						}
						isPlaying = true;
						break;
					}
				}
			}
		}

		// No real or faked contact is fast enough, so the sound decays instead of stopping at
		// once.
		if (!isPlaying)
		{
			//fade rollingSound out
			FadeRollingSoundOut();
		}
	}

	/// <summary>
	/// Fades the rolling sound out, if it is time to do it.
	/// </summary>
	protected void FadeRollingSoundOut()
	{
		//if the sound is played
		if (m_AudioSource != null && m_AudioSource.isPlaying)
		{
			//get an exponential function by multiplying with the volume factor
			m_AudioVolumeController.Volume = m_AudioVolumeController.Volume * soundSourceData.rollOutFactor;

			//if the volume is to low: stop the sound
			if (m_AudioVolumeController.Volume < soundSourceData.rollOutCut)
			{
				m_AudioSource.Stop();
			}
		}
	}
}
