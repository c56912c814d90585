using UnityEngine;

/** <summary>
  * A two state lever. Controlled via a hinge joint attached to it.
  * The state of the lever follows its rotation.
  * </summary>
  */
public class Lever : MonoBehaviour
{	
	protected	bool	m_IsOn;
	
	protected	Transform	m_CachedTransform;
	
	protected	HingeJoint	m_HingeJoint;
	
	public bool IsOn
	{
		get { return m_IsOn; }
	}
	
	public float onOffAngle = 45;
	public bool isOnAtStart = true;
	
	public float springForce = 3;
	
	/** <summary>
	  * Establishes the level variables for the lever. Setups start position and other variables.
	  * </summary>
	  */
	protected void Start()
	{	
		m_CachedTransform = transform;
		
		m_IsOn	= isOnAtStart;
		
		m_HingeJoint = GetComponent<HingeJoint>();
		if(m_HingeJoint == null)
		{
			m_HingeJoint = gameObject.AddComponent<HingeJoint>();
			// The lever swings about z, as its rotation, limits and state read it.
			m_HingeJoint.axis = Vector3.forward;
		}
		m_HingeJoint.useLimits = true;
		JointLimits l_JointLimits = m_HingeJoint.limits;
		// The limits are symmetric, so the lever can only swing between -onOffAngle and
		// +onOffAngle.
		l_JointLimits.min = -onOffAngle;
		l_JointLimits.max = onOffAngle;
		m_HingeJoint.limits = l_JointLimits;
		
		m_HingeJoint.useSpring = true;
		JointSpring l_JointSpring = m_HingeJoint.spring;
		l_JointSpring.spring = springForce;
		m_HingeJoint.spring = l_JointSpring;
		
		SetSpringTargetPosition();
		
		float l_EulerAngles;
		if (IsOn)
		{
			// On sits at a negative angle: with the default 45 the lever starts at -45 when on and
			// at +45 when off.
			l_EulerAngles = -onOffAngle;
		}
		else
		{
			l_EulerAngles = onOffAngle;
		}
		
		m_CachedTransform.localRotation = Quaternion.Euler(0, 0, l_EulerAngles);
	}

	/** <summary>
	  * Updates the state of the lever from its rotation.
	  * </summary>
	  */
	protected void Update()
	{	
		float l_Rotation = m_CachedTransform.localRotation.eulerAngles.z;
		// Euler angles come back in 0 to 360; subtracting 360 above 180 maps them to -180 to 180,
		// so 350 becomes -10 and counts as on.
		if (l_Rotation > 180)
		{
			l_Rotation -= 360;
		}
		if(l_Rotation < 0)
		{
			m_IsOn = true;
		}
		else
		{
			m_IsOn = false;
		}
		
		// The spring target follows the side the lever is on, so after crossing the middle it is
		// pulled fully to that side.
		SetSpringTargetPosition();
	}
	
	protected void SetSpringTargetPosition()
	{
		JointSpring l_JointSpring = m_HingeJoint.spring;
		if (IsOn)
		{
			l_JointSpring.targetPosition = -onOffAngle;
		}
		else
		{
			l_JointSpring.targetPosition = onOffAngle;
		}
		m_HingeJoint.spring = l_JointSpring;
	}
}
