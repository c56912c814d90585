using UnityEngine;

/** <summary>
  * A class for spawn points of the levels.
  * </summary>
  */
public class CheckPoint : MonoBehaviour
{	
	public int checkPointIndex;
	
	public AudioClip loopSound;
	public AudioClip activationSound;
	
	public float startVolume = 1;
	
	/// <summary>
	/// Once set, the check point never activates again, so the touched message, sound and animation
	/// happen only on the first touch.
	/// </summary>
	protected bool m_Activated;
	
	protected Animation m_Animation;
	protected AudioSource m_AudioSource;
	
	protected CheckPointRegisterMessage m_CheckPointRegisterMessage = new CheckPointRegisterMessage();
	protected CheckPointTouchedMessage m_CheckPointTouchedMessage = new CheckPointTouchedMessage();
		
	/** <summary>
	  * Initializes the sound and registers this check point once at the start
	  * of the level as a potential respawn point.
	  * </summary>
	  */
	protected void Start()
	{	
		// Get the animation of the spawn point.
		m_Animation = GetComponentInChildren<Animation>();
		
		// Initiate the audio system of the spawn point.
		GameObject l_SoundGameObject = new GameObject("Sound");
		// The sound object is parented at the check point's origin so the linear rolloff is
		// measured from the check point.
		l_SoundGameObject.transform.parent = transform;
		l_SoundGameObject.transform.localPosition = Vector3.zero;
		m_AudioSource = l_SoundGameObject.AddComponent<AudioSource>();
		m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
		// With linear rolloff the loop becomes silent beyond 20 units.
		m_AudioSource.maxDistance = 20;
		m_AudioSource.loop = true;
		m_AudioSource.clip = loopSound;
		m_AudioSource.playOnAwake = false;
		AudioVolumeController l_AudioVolumeController= l_SoundGameObject.AddComponent<AudioVolumeController>();
		l_AudioVolumeController.startVolume = startVolume;
		
		// Register the spawn point.
		m_CheckPointRegisterMessage.levelSpawnPoint = this;
		// Registration happens in Start, so listeners have to be registered before this point to
		// receive it.
		MessageManager.checkPointRegisterMessage.SendMessage(m_CheckPointRegisterMessage);
	}
	
	/** <summary>
	  * Registers that a specific spawn point was passed by a marble.
	  * </summary>
	  * 
	  * <param name="a_Collider">
	  * The attached <see cref="Collider"/>.
	  * </param>
	  */
	protected void OnTriggerEnter(Collider a_Collider)
	{
		if (!m_Activated)
		{
			// Only colliders carrying a LevelEgg count; other objects entering the trigger are
			// ignored.
			LevelEgg l_LevelEgg = a_Collider.GetComponent<LevelEgg>();
			
			if (l_LevelEgg != null)
			{	
				//Let the messaging system know that the spawn point is passed.
				m_CheckPointTouchedMessage.checkPoint = this;
				MessageManager.checkPointTouchedMessage.SendMessage(m_CheckPointTouchedMessage);
				
				m_Activated = true;
				
				// Start the sound.
				m_AudioSource.Play();
				// The looping clip and the one-shot activation sound play together on the same
				// source.
				m_AudioSource.PlayOneShot(activationSound);
				
				// Start an animation of the spawn point.
				if (m_Animation != null)
				{
					m_Animation.Play();
				}
			}
		}
	}
}
