/*
 * Plays a one-shot sound for each collision the controller reports as entered this physics step,
 * when its layer is in the data's layer mask and its contact point lies apart from every
 * persisting contact. The impact speed along the first contact's normal, clamped to the velocity
 * range, sets both pitch and volume.
 */
using UnityEngine;

public class CollidingSoundSource : PhysicalSoundSource<CollidingSoundSourceData>
{
	public CollidingSoundSource()
	{
	}

	public void ProcessSound(PhysicalSoundSourceController a_PhysicalSoundSourceController)
	{
		foreach (RelativeCollision enteredCollision in a_PhysicalSoundSourceController.EnteredCollisions)
		{
			if (IsValidLayer(enteredCollision.collision.gameObject.layer))
			{
				bool isNewCollision = true;
				// An entered contact within contactDistanceForNewCollision of any persisting
				// contact counts as continuing contact and stays silent.
				foreach (RelativeCollision collision in a_PhysicalSoundSourceController.Collisions)
				{
					float distance = (enteredCollision.relativeContactPoint - collision.relativeContactPoint).magnitude;
					if (distance < a_PhysicalSoundSourceController.contactDistanceForNewCollision)
					{
						isNewCollision = false;
					}
				}
				if (isNewCollision)
				{
					float velocity = Vector3.Dot(enteredCollision.collision.relativeVelocity, enteredCollision.collision.contacts[0].normal);
					if (velocity > m_VelocityRange.LowerBorder)
					{
						if (velocity > m_VelocityRange.UpperBorder)
						{
							velocity = m_VelocityRange.UpperBorder;
						}
						float pitch = m_VelocityToPitch.TransformValue(velocity);
						float volume = m_VelocityToVolume.TransformValue(velocity);
						m_AudioSource.pitch = pitch;
						m_AudioVolumeController.Volume = volume;
						m_AudioSource.PlayOneShot(m_AudioSource.clip);
					}
				}
			}
		}
	}
}
