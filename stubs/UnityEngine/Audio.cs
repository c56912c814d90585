// Stands in for the Unity engine: audio clips and sources. Nothing is heard: what a source was asked to play is
// put on the host's record.
namespace UnityEngine
{
	/// <summary>
	/// How a source's volume falls with distance.
	/// </summary>
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom,
	}

	/// <summary>
	/// A sound: a name and a length.
	/// </summary>
	public sealed class AudioClip : Object
	{
		private float m_Length;

		/// <summary>
		/// Its length in seconds.
		/// </summary>
		public float length
		{
			get { return m_Length; }
		}

		/// <summary>
		/// A silent clip of a_LengthSamples samples at a_Frequency.
		/// </summary>
		public static AudioClip Create(string a_Name, int a_LengthSamples, int a_Channels, int a_Frequency, bool a_3D, bool a_Stream)
		{
			AudioClip l_Clip = new AudioClip();
			l_Clip.name = a_Name;
			l_Clip.m_Length = (float)a_LengthSamples / a_Frequency;
			return l_Clip;
		}
	}

	/// <summary>
	/// A sound that was asked to play.
	/// </summary>
	public sealed class PlayedSound
	{
		/// <summary>
		/// The source asked to play.
		/// </summary>
		public AudioSource source;

		/// <summary>
		/// The clip played.
		/// </summary>
		public AudioClip clip;

		/// <summary>
		/// The volume it was played at.
		/// </summary>
		public float volume;

		/// <summary>
		/// The pitch it was played at.
		/// </summary>
		public float pitch;

		/// <summary>
		/// Whether it loops.
		/// </summary>
		public bool loop;

		/// <summary>
		/// Whether it was a PlayOneShot.
		/// </summary>
		public bool oneShot;

		/// <summary>
		/// When, in unscaled seconds.
		/// </summary>
		public float time;
	}

	/// <summary>
	/// Plays clips: it keeps what it was asked and for how long a clip plays.
	/// </summary>
	public class AudioSource : Behaviour
	{
		/// <summary>
		/// The clip Play plays.
		/// </summary>
		public AudioClip clip;

		/// <summary>
		/// The volume, 0 to 1.
		/// </summary>
		public float volume = 1.0f;

		/// <summary>
		/// The pitch.
		/// </summary>
		public float pitch = 1.0f;

		/// <summary>
		/// Whether the clip loops.
		/// </summary>
		public bool loop;

		/// <summary>
		/// Whether the clip plays when the source is enabled.
		/// </summary>
		public bool playOnAwake = true;

		/// <summary>
		/// How the volume falls with distance.
		/// </summary>
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

		/// <summary>
		/// Where the linear rolloff reaches silence.
		/// </summary>
		public float maxDistance = 500.0f;

		/// <summary>
		/// How much motion shifts the pitch.
		/// </summary>
		public float dopplerLevel = 1.0f;
		private bool m_IsPlaying;
		private float m_StartTime;

		/// <summary>
		/// Whether the clip plays: until Stop when it loops, else for its length in unscaled time.
		/// </summary>
		public bool isPlaying
		{
			get
			{
				return m_IsPlaying && clip != null && (loop || Time.realtimeSinceStartup - m_StartTime < clip.length);
			}
		}

		/// <summary>
		/// Seconds the clip has played.
		/// </summary>
		public float time
		{
			get { return isPlaying ? Time.realtimeSinceStartup - m_StartTime : 0.0f; }
		}

		/// <summary>
		/// Plays the clip from the start.
		/// </summary>
		public void Play()
		{
			m_IsPlaying = true;
			m_StartTime = Time.realtimeSinceStartup;
			Record(clip, volume, false);
		}

		/// <summary>
		/// Stops the clip.
		/// </summary>
		public void Stop()
		{
			m_IsPlaying = false;
		}

		/// <summary>
		/// Plays a clip once over whatever plays.
		/// </summary>
		public void PlayOneShot(AudioClip a_Clip, float a_VolumeScale = 1.0f)
		{
			Record(a_Clip, volume * a_VolumeScale, true);
		}

		internal override void OnEnabledChanged(bool a_On)
		{
			if (a_On && playOnAwake && clip != null && !m_IsPlaying)
			{
				Play();
			}
		}

		private void Record(AudioClip a_Clip, float a_Volume, bool a_OneShot)
		{
			PlayedSound l_Sound = new PlayedSound();
			l_Sound.source = this;
			l_Sound.clip = a_Clip;
			l_Sound.volume = a_Volume;
			l_Sound.pitch = pitch;
			l_Sound.loop = loop && !a_OneShot;
			l_Sound.oneShot = a_OneShot;
			l_Sound.time = Time.realtimeSinceStartup;
			Host.sounds.Add(l_Sound);
		}
	}
}
