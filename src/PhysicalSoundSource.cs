using UnityEngine;

/// <summary>
/// This class is the base of CollidingSoundSource and RollingSoundSource. It defines the way the sound source behaves.
/// To start the sound system, the function ProcessSound(..) in the derived classes has to be called
/// </summary>
/// <typeparam name="G">the derived data classes: CollidingSoundSourceData, RollingSoundSourceData, RotatingSoundSourceData</typeparam>
public abstract class PhysicalSoundSource<G> : MonoBehaviour where G : PhysicalSoundSourceData
{
	/// <summary>
	/// the variables of the sound source
	/// </summary>
	public G soundSourceData;

	#region protected

	/// <summary>
	/// represents the relative range for length of a velocity vector
	/// </summary>
	protected FloatRange m_VelocityRange;

	/// <summary>
	/// represents the absolute range for the pitch
	/// </summary>
	protected FloatRange m_PitchRange;

	/// <summary>
	/// class to convert the velocity range to the pitch range
	/// </summary>
	protected RangeTransformation m_VelocityToPitch;

	/// <summary>
	/// represents the absolute range for the volume
	/// </summary>
	protected FloatRange m_VolumeRange;

	/// <summary>
	/// class to convert the velocity range to the volume range
	/// </summary>
	protected RangeTransformation m_VelocityToVolume;

	/// <summary>
	/// the reference to the audio source
	/// </summary>
	protected AudioSource m_AudioSource;

	/// <summary>
	/// the reference to the audio volume controller
	/// </summary>
	protected AbstractAudioVolumeController m_AudioVolumeController;

	#endregion

	#region functions
	/// <summary>
	/// Constructor.
	/// </summary>
	protected PhysicalSoundSource()
	{

	}

	/// <summary>
	/// Looks up the given layer id in the layer mask of the sound source data.
	/// </summary>
	/// <returns><c>true</c>, if the layer is valid, <c>false</c> otherwise.</returns>
	/// <param name="a_Layer">the layer id.</param>
	protected bool IsValidLayer(int a_Layer)
	{
		//is now valid if not equal
		bool isValid = !((soundSourceData.layerMask.value & (1 << a_Layer)) == 0);

		return isValid;
	}

	/// <summary>
	/// Setup the fields of the sound source.
	/// </summary>
	protected virtual void Start()
	{
		// Speeds above upperVelocity are clamped to it by the derived classes before transforming,
		// so pitch and volume never pass their upper bounds.
		m_VelocityRange = new FloatRange(soundSourceData.lowerVelocity, soundSourceData.upperVelocity);
		m_PitchRange = new FloatRange(soundSourceData.lowerPitch, soundSourceData.upperPitch);
		// Pitch and volume share the same velocity range, so both rise together with speed.
		m_VelocityToPitch = new RangeTransformation(m_VelocityRange, m_PitchRange);
		m_VolumeRange = new FloatRange(soundSourceData.lowerVolume, soundSourceData.upperVolume);
		m_VelocityToVolume = new RangeTransformation(m_VelocityRange, m_VolumeRange);

		//if a customRolloffAudioSource is set, instantiate audio source
		if (soundSourceData.rolloffMode == AudioRolloffMode.Custom)
		{
			// With Custom rolloff the sound comes from an instantiated prefab, which must carry an
			// AudioSource; otherwise the error is logged and a plain AudioSource is added to it.
			GameObject customAudioSource = (GameObject)Object.Instantiate(
				                                  soundSourceData.customRolloffAudioSource, transform.position, Quaternion.identity);
			//set custom source as child of this
			customAudioSource.transform.parent = this.transform.parent;

			m_AudioSource = customAudioSource.GetComponent<AudioSource>();

			if (m_AudioSource == null)
			{
				Debug.LogError("The 'customRolloffAudioSource' does not contain a 'AudioSource'!");
				m_AudioSource = customAudioSource.AddComponent<AudioSource>();
			}

			m_AudioVolumeController = customAudioSource.AddComponent<AudioVolumeController>();
		}
		else
		{
			m_AudioSource = gameObject.AddComponent<AudioSource>();
			m_AudioVolumeController = gameObject.AddComponent<AudioVolumeController>();
		}
		m_AudioSource.clip = soundSourceData.clip;
		m_AudioSource.playOnAwake = false;
		m_AudioSource.rolloffMode = soundSourceData.rolloffMode;
		// Doppler is turned off so pitch depends only on the velocity mapping.
		m_AudioSource.dopplerLevel = 0.0f;
	}

	#endregion
}
