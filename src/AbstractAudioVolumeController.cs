/*
 * Scales an AudioSource's volume by this component's own level times the global sound or music
 * total from AbstractAudioVolumeManager. Awake finds the AudioSource and Start applies startVolume
 * through the Volume setter. After that, the volume is reapplied whenever Volume is set or an
 * AudioVolumeChangedMessage arrives. Subclasses decide how to register for those messages on
 * enable and unregister on disable.
 */
using UnityEngine;

public abstract class AbstractAudioVolumeController : MonoBehaviour, IMessageListener<AudioVolumeChangedMessage>
{
	public AudioPlayerEnum audioPlayerType;
	public float startVolume = 1.0f;
	
	protected float 		m_Volume;
	public float Volume
	{
		get {return m_Volume;}
		// Setting the level applies it at once, so the AudioSource never holds a stale product.
		set {m_Volume = value; ApplyVolume();}
	}
	protected void ApplyVolume()
	{
		if (audioPlayerType == AudioPlayerEnum.Sound)
		{
			// Example: Volume 0.5 with TotalSoundVolume 0.8 gives an AudioSource volume of 0.4.
			m_AudioSource.volume = Volume * AbstractAudioVolumeManager.Instance.TotalSoundVolume;
		}
		else
		{
			m_AudioSource.volume = Volume * AbstractAudioVolumeManager.Instance.TotalMusicVolume;
		}
	}
	
	protected AudioSource 	m_AudioSource;
	
	
	protected void Awake()
	{
		m_AudioSource = GetComponent<AudioSource>();
		if (m_AudioSource == null)
		{
			Debug.Log ("'AbstractAudioVolumeController' is in a GameObject that has no AudioSource!");
		}
	}

	
	
	protected void OnEnable()
	{
		MessageManagerRegistration();
	}
	
	protected void OnDisable()
	{
		MessageManagerUnregistration();
	}
	
	protected void Start()
	{
		Volume = startVolume;
	}
	
	protected abstract void MessageManagerRegistration();
	protected abstract void MessageManagerUnregistration();
	
	public void OnReceiveMessage(AudioVolumeChangedMessage a_Message)
	{
		ApplyVolume();
	}
}
