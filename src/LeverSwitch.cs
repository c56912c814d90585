using UnityEngine;

/** <summary>
  * A lever that switches a mechanism. The state of the lever follows its rotation.
  * </summary>
  */
public class LeverSwitch : MonoBehaviour
{
	public int	mechanismIndex;
	
	public	bool	hasTimer;
	public float	timerDuration = 5;
	protected float m_PassedTime;
	
	protected bool m_IsOn;
	
	protected MechanismSwitchMessage	m_MechanismSwitchMessage = new MechanismSwitchMessage();
	
	public bool IsOn
	{
		get { return m_IsOn; }
	}
	
	protected Transform	m_CachedTransform;
	
	protected HingeJoint	m_HingeJoint;
	
	public float onOffAngle = 30;
	public bool isOnAtLeft = true;
	public bool isOnAtStart = true;
	
	public float springForce = 3;
	
	public AudioClip onOffSound;
	public float startVolume = 1;			
		
	protected AudioSource m_AudioSource;
	
	protected void ActivateMechanism()
	{
		// The sound plays only on an actual change of state, not on every frame the lever stays
		// on.
		if (!IsOn)
		{
			// Play 'OnOffSound' sound
			m_AudioSource.PlayOneShot(onOffSound);
			
			m_IsOn = true;
			// The timer counts from the moment the lever is switched on.
			m_PassedTime = 0;
		}
	}
	
	protected void DeactivateMechanism()
	{
		if (IsOn)
		{
			// Play 'OnOffSound'
			m_AudioSource.PlayOneShot(onOffSound);
			
			m_IsOn = false;
		}
	}
	
	protected void StartTimer()
	{
		ActivateMechanism();
		
		m_PassedTime = 0;
	}
	
	protected void StopTimer()
	{
		DeactivateMechanism();
		
		m_PassedTime = 0;
	}
	
	
	/** <summary>
	  * Establishes the level variables for the lever. Setups start position and other variables.
	  * </summary>
	  */
	protected void Start()
	{	
		m_CachedTransform = transform;
		
		// Initial position and logical state of the lever.
		m_IsOn = isOnAtStart;
		
		m_HingeJoint = GetComponent<HingeJoint>();
		if(m_HingeJoint == null)
		{
			Debug.LogError("LeverSwitch doesn't have a HingeJoint!");
		}
		
		m_HingeJoint.useLimits = true;
		JointLimits l_JointLimits = m_HingeJoint.limits;
		l_JointLimits.min = -onOffAngle;
		l_JointLimits.max = onOffAngle;
		m_HingeJoint.limits = l_JointLimits;
		
		m_HingeJoint.useSpring = true;
		JointSpring l_JointSpring = m_HingeJoint.spring;
		l_JointSpring.spring = springForce;
		m_HingeJoint.spring = l_JointSpring;
		
		// The spring target depends on m_IsOn, so it is set after the start state is assigned.
		SetSpringTargetPosition();
		
		float l_EulerAngles;
		if (IsOn)
		{
			// isOnAtLeft selects which sign counts as on: on at left means a positive angle.
			if (isOnAtLeft)
			{
				l_EulerAngles = onOffAngle;
			}
			else
			{
				l_EulerAngles = -onOffAngle;
			}
		}
		else
		{
			if (isOnAtLeft)
			{
				l_EulerAngles = -onOffAngle;
			}
			else
			{
				l_EulerAngles = onOffAngle;
			}
		}
		
		m_CachedTransform.localRotation = Quaternion.Euler(0, 0, l_EulerAngles);
		
		
		// These calls run before m_AudioSource exists; when the state changes they would call
		// PlayOneShot on a null source.
		if (hasTimer)
		{
			if (isOnAtStart)
			{
				StartTimer();
			}
			else
			{
				StopTimer();
			}
		}
		else
		{
			if (isOnAtStart)
			{
				ActivateMechanism();
			}
			else
			{
				DeactivateMechanism();
			}
		}
		
		// At the message
		m_MechanismSwitchMessage.mechanismIndex = mechanismIndex;
		
		
		// Instantiate the sound.
		GameObject l_SoundGameObject = new GameObject("OnOffSound");
		l_SoundGameObject.transform.parent = transform;
		l_SoundGameObject.transform.localPosition = Vector3.zero;
		m_AudioSource			= l_SoundGameObject.AddComponent<AudioSource>();
		m_AudioSource.rolloffMode	= AudioRolloffMode.Linear;
		m_AudioSource.loop		= false;
		m_AudioSource.playOnAwake	= false;
		AudioVolumeController l_AudioVolumeController = l_SoundGameObject.AddComponent<AudioVolumeController>();
		l_AudioVolumeController.startVolume = startVolume;
	}
	
	/** <summary>
	  * Updates the state of the lever from its rotation and sends it to the linked mechanism.
	  * </summary>
	  */
	protected void Update()
	{	
		float l_EulerRotation = m_CachedTransform.localRotation.eulerAngles.z;
		// Maps the 0 to 360 Euler angle to -180 to 180 so the sign tells the side: 330 becomes
		// -30.
		if (l_EulerRotation > 180)
		{
			l_EulerRotation -= 360;
		}
		
		if(l_EulerRotation < 0)
		{
			if(isOnAtLeft)
			{
				DeactivateMechanism();
			}
			else
			{
				ActivateMechanism();
			}
		}
		else
		{
			if(isOnAtLeft)
			{
				ActivateMechanism();
			}
			else
			{
				DeactivateMechanism();
			}
		}
		
		SetSpringTargetPosition();
		
		if (hasTimer && IsOn)
		{
			m_PassedTime += Time.deltaTime;
			// After timerDuration seconds of being on the switch turns itself off; the lever is
			// turned to its off side, so its rotation reads off and the spring holds it there.
			if (m_PassedTime > timerDuration)
			{
				StopTimer();
				m_CachedTransform.localRotation = Quaternion.Euler(0, 0, isOnAtLeft ? -onOffAngle : onOffAngle);
				SetSpringTargetPosition();
			}
		}
		
		m_MechanismSwitchMessage.isOn = IsOn;
		// The state is sent every frame, not only on changes, so the linked mechanism follows it
		// continuously.
		MessageManager.mechanismSwitchMessage.SendMessage(m_MechanismSwitchMessage);
	}
	
	protected void SetSpringTargetPosition()
	{
		JointSpring l_JointSpring = m_HingeJoint.spring;
		if (IsOn)
		{
			if(isOnAtLeft)
			{
				l_JointSpring.targetPosition = onOffAngle;
			}
			else
			{
				l_JointSpring.targetPosition = -onOffAngle;
			}
		}
		else
		{
			if(isOnAtLeft)
			{
				l_JointSpring.targetPosition = -onOffAngle;
			}
			else
			{
				l_JointSpring.targetPosition = onOffAngle;
			}
		}
		m_HingeJoint.spring = l_JointSpring;
	}
}
