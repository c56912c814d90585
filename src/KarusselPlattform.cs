using UnityEngine;

/** <summary>
  * A carousel platform whose joint can break. Once it breaks, the platform
  * is released and a break sound is played.
  * </summary>
  */
public class KarusselPlattform : MonoBehaviour
{	
	public AudioClip breakSound;
	
	public float startVolume = 1;
	
	protected ConfigurableJoint m_ConfigurableJoint;
	protected AudioSource m_AudioSource;
	
	/** <summary>
	  * Gets the joint of the platform and initializes the break sound.
	  * </summary>
	  */
	protected void Start()
	{
		m_ConfigurableJoint = GetComponentInChildren<ConfigurableJoint>();
		
		// Initialize the sound.
		GameObject l_SoundGameObject = new GameObject("BreakSound");
		l_SoundGameObject.transform.parent = transform;
		l_SoundGameObject.transform.localPosition = Vector3.zero;
		m_AudioSource = l_SoundGameObject.AddComponent<AudioSource>();
		m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
		m_AudioSource.loop = false;
		m_AudioSource.clip = breakSound;
		m_AudioSource.playOnAwake = false;
		m_AudioSource.dopplerLevel = 0;
		AudioVolumeController l_AudioVolumeController= l_SoundGameObject.AddComponent<AudioVolumeController>();
		l_AudioVolumeController.startVolume = startVolume;
	}

	/** <summary>
	  * Joint to the carusel object break functionality.
	  * </summary>
	  * 
	  * <param name="a_BreakForce">
	  * A <see cref="float"/> describing the force on the platform.
	  * </param>
      */
	protected void OnJointBreak(float a_BreakForce)
	{
		// After the break every motion except z translation is freed, so the platform can fall and
		// tumble but stays in its plane.
		m_ConfigurableJoint.angularXMotion = ConfigurableJointMotion.Free;
		m_ConfigurableJoint.angularYMotion = ConfigurableJointMotion.Free;
		m_ConfigurableJoint.angularZMotion = ConfigurableJointMotion.Free;
		m_ConfigurableJoint.xMotion = ConfigurableJointMotion.Free;
		m_ConfigurableJoint.yMotion = ConfigurableJointMotion.Free;
		m_ConfigurableJoint.zMotion = ConfigurableJointMotion.Locked;
		
		m_AudioSource.Play();
	}
}
