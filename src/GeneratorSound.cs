using UnityEngine;

/** <summary>
  * Plays a looping sound while the motor of the attached hinge joint is running.
  * </summary>
  */
	public class GeneratorSound : MonoBehaviour
	{
		public AudioClip generatorSound;
		
		/// <summary>
		/// When set, this prefab is instantiated and must carry its own AudioSource with the
		/// desired rolloff; otherwise a plain logarithmic source is created.
		/// </summary>
		public GameObject customRolloffAudioSource;
		
		public float startVolume = 1;
		
		protected AudioSource m_AudioSource;
		protected HingeJoint m_HingeJoint;
	
		/** <summary>
		  * Instantiates and positions the sound and the reference toa AudioSource object.
		  * </summary>
	      */
		protected void Start()
		{
			m_HingeJoint = GetComponent<HingeJoint>();
			
			// Instantiate the sound.
			GameObject l_SoundGameObject;
			
			// Normal logarithmic roll off.
			if (customRolloffAudioSource == null)
			{
				l_SoundGameObject = new GameObject("GeneratorSound");
				l_SoundGameObject.transform.position = transform.position;
				
				// Logarithmic AudioRolloff
				m_AudioSource = l_SoundGameObject.AddComponent<AudioSource>();
				m_AudioSource.rolloffMode = AudioRolloffMode.Logarithmic;
			}
			// Custom AudioRolloff
			else
			{
				// Instantiate a custom roll off object
				l_SoundGameObject = (GameObject) Instantiate(customRolloffAudioSource, transform.position, Quaternion.identity);
				
				// Get the audio source of it
				m_AudioSource = l_SoundGameObject.GetComponent<AudioSource>();
				
				if(m_AudioSource == null)
				{
					Debug.LogError("The 'customRolloffAudioSource' does not contain a 'AudioSource'!");
				}
			}
			
			l_SoundGameObject.transform.parent = transform;
			m_AudioSource.loop = true;
			m_AudioSource.clip = generatorSound;
			m_AudioSource.playOnAwake = false;
			// Doppler is disabled so a moving listener does not change the pitch of the steady
			// loop.
			m_AudioSource.dopplerLevel = 0;
			AudioVolumeController l_AudioVolumeController= l_SoundGameObject.AddComponent<AudioVolumeController>();
			l_AudioVolumeController.startVolume = startVolume;
			
			
		}
	
		/** <summary>
		  * Starts the sound if the generators starts running and vice versa.
		  * </summary>
	      */
		protected void Update()
		{
			// Only acts when the motor state and playback differ, so Play is not restarted every
			// frame.
			if (m_HingeJoint.useMotor != m_AudioSource.isPlaying)
			{
				if (m_HingeJoint.useMotor)
				{
					m_AudioSource.Play();
				}
				else
				{
					m_AudioSource.Stop();
				}
			}
		}
	}
