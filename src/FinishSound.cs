using UnityEngine;

/** <summary>
  * This class implements an audible sound that should indicate the successful
  * completion of a level.
  * </summary>
  */
public class FinishSound : MonoBehaviour, IMessageListener<FinishedMessage>
{	
	public AudioClip finishSound;
	
	public float startVolume = 1;
	
	protected AudioSource m_AudioSource;
	
	/** <summary>
	  * Initializes the sound effect.
	  * </summary>
	  */
	protected void Start()
	{	
		// Initialize the sound effect.
		GameObject l_SoundGameObject = new GameObject("FinishSound");
		l_SoundGameObject.transform.parent = transform;
		l_SoundGameObject.transform.localPosition = Vector3.zero;
		m_AudioSource = l_SoundGameObject.AddComponent<AudioSource>();
		m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
		AudioVolumeController l_AudioVolumeController= l_SoundGameObject.AddComponent<AudioVolumeController>();
		l_AudioVolumeController.startVolume = startVolume;
	}
	
	/** <summary>
	  * Registers as a listener for finish messages.
	  * </summary>
	  */
	protected void OnEnable()
	{
		// Register as finish listener.
		MessageManager.finishedMessage.Register(this);
	}
	
	/** <summary>
	  * Unregisters as a finish listener.
	  * </summary>
	  */
	protected void OnDisable()
    {
        MessageManager.finishedMessage.Unregister(this);
    }
	
	/** <summary>
	  * Plays the sound.
	  * </summary>
	  * 
	  * <param name="a_Message">
	  * A <see cref="FinishedMessage"/>.
	  * </param>
	  */
	public void OnReceiveMessage(FinishedMessage a_Message)
	{
		// PlayOneShot lets overlapping finish messages layer instead of restarting the clip.
		m_AudioSource.PlayOneShot(finishSound);
	}
}
