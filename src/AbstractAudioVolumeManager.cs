using UnityEngine;

/// <summary>
/// Process-wide volume settings; the message that announces a change is sent by a subclass through
/// SendAudioVolumeChangedMessage.
/// </summary>
public abstract class AbstractAudioVolumeManager : MonoBehaviour
{
	#region Fields

	public float				startVolume = 1f;
	public float				startSoundVolume = 1f;
	public float				startMusicVolume = 1f;
	protected float				m_Volume;
	protected bool				m_IsMuted;
	protected float				m_SoundVolume;
	protected bool				m_IsSoundMuted;
	protected float				m_MusicVolume;
	protected bool				m_IsMusicMuted;

	/// <summary>
	/// One message object is kept and reused for every change notification instead of being created
	/// per change.
	/// </summary>
	protected AudioVolumeChangedMessage
								m_AudioVolumeChangedMessage = new AudioVolumeChangedMessage();
	#endregion

	#region Properties

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the singleton instance of the singleton class
	///	<see cref="AbstractAudioVolumeManager"/>.
	/// </summary>
	/// <value>The singleton instance.</value>
	// -------------------------------------------------------------------
	static private AbstractAudioVolumeManager s_Instance = null;
	/// <summary>
	/// Null until the first instance runs Awake; callers before that point get null.
	/// </summary>
	static public AbstractAudioVolumeManager Instance
	{
		get
		{
			return s_Instance;
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets the volume.
	/// </summary>
	/// <value>The volume.</value>
	// -------------------------------------------------------------------
	public float Volume
	{
		get
		{
			return m_Volume;
		}
		set
		{
			// Setting the same value sends no message, so listeners only hear about real changes.
			if (m_Volume != value)
			{
				m_Volume = value;
				SendAudioVolumeChangedMessage();
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets a value indicating whether this instance is muted.
	/// </summary>
	/// <value><c>true</c> if this instance is muted; otherwise, <c>false</c>.</value>
	// -------------------------------------------------------------------
	public bool IsMuted
	{
		get
		{
			return m_IsMuted;
		}
		set
		{
			if (m_IsMuted != value)
			{
				m_IsMuted = value;
				SendAudioVolumeChangedMessage();
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets the sound volume.
	/// </summary>
	/// <value>The sound volume.</value>
	// -------------------------------------------------------------------
	public float SoundVolume
	{
		get
		{
			return m_SoundVolume;
		}
		set
		{
			if (m_SoundVolume != value)
			{
				m_SoundVolume = value;
				SendAudioVolumeChangedMessage();
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets a value indicating whether this instance's sound
	///	is muted.
	/// </summary>
	/// <value><c>true</c> if this instance's sound is muted; otherwise, <c>false</c>.</value>
	// -------------------------------------------------------------------
	public bool IsSoundMuted
	{
		get
		{
			return m_IsSoundMuted;
		}
		set
		{
			if (m_IsSoundMuted != value)
			{
				m_IsSoundMuted = value;
				SendAudioVolumeChangedMessage();
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the total sound volume.
	/// </summary>
	/// <value>The total sound volume.</value>
	// -------------------------------------------------------------------
	public float TotalSoundVolume
	{
		get
		{
			float l_SoundVolume;
			// A master mute or a sound mute gives zero, whatever the volumes are.
			if (IsMuted || IsSoundMuted)
			{
				l_SoundVolume = 0f;
			}
			else
			{
				// Volume and sound volume multiply, e.g. 0.5 master and 0.8 sound give 0.4.
				l_SoundVolume = Volume * SoundVolume;
			}
			return l_SoundVolume;
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets the music volume.
	/// </summary>
	/// <value>The music volume.</value>
	// -------------------------------------------------------------------
	public float MusicVolume
	{
		get
		{
			return m_MusicVolume;
		}
		set
		{
			if (m_MusicVolume != value)
			{
				m_MusicVolume = value;
				SendAudioVolumeChangedMessage();
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets or sets a value indicating whether this instance's music
	///	is muted.
	/// </summary>
	/// <value><c>true</c> if this instance's music is muted; otherwise, <c>false</c>.</value>
	// -------------------------------------------------------------------
	public bool IsMusicMuted
	{
		get
		{
			return m_IsMusicMuted;
		}
		set
		{
			if (m_IsMusicMuted != value)
			{
				m_IsMusicMuted = value;
				SendAudioVolumeChangedMessage();
			}
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the total music volume.
	/// </summary>
	/// <value>The total music volume.</value>
	// -------------------------------------------------------------------
	public float TotalMusicVolume
	{
		get
		{
			float l_MusicVolume;
			// A master mute or a music mute gives zero, whatever the volumes are.
			if (IsMuted || IsMusicMuted)
			{
				l_MusicVolume = 0f;
			}
			else
			{
				// Volume and music volume multiply, e.g. 1.0 master and 0.25 music give 0.25.
				l_MusicVolume = Volume * MusicVolume;
			}
			return l_MusicVolume;
		}
	}

	#endregion

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Initializes the volume when the script instance is being loaded.
	/// </summary>
	// -------------------------------------------------------------------
	protected void Awake()
	{
		// The first instance survives scene loads; any later one destroys its whole game object.
		if (s_Instance == null)
		{
			s_Instance = this;

			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Initializes the volume at the first frame update.
	/// </summary>
	// -------------------------------------------------------------------
	protected void Start()
	{
		// The start values go straight to the fields, bypassing the setters, so one message below
		// covers all three.
		m_Volume = startVolume;
		m_SoundVolume = startSoundVolume;
		m_MusicVolume = startMusicVolume;

		SendAudioVolumeChangedMessage();
	}

    /// <summary>
    /// Called after every real change and once in Start.
    /// </summary>
    protected abstract void SendAudioVolumeChangedMessage();
}
