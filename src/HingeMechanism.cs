using UnityEngine;

/** <summary>
  * A mechanism driven by a hinge joint. It is switched by a linked mechanism switch
  * either by its motor or by moving its spring between two target positions.
  * </summary>
  */
public class HingeMechanism : MonoBehaviour, IMessageListener<MechanismSwitchMessage>
{
	public int mechanismIndex;
	
	public HingeMechanismContolEnum hingeMechanismControl;
	public float springTarget1 = 0;
	public float springTarget2 = 90;
	
	protected Transform	m_Transform;
	protected Rigidbody	m_Rigidbody;
	protected HingeJoint m_HingeJoint;
	
	/** <summary>
	  * Switches the hinge joint if the message belongs to this mechanism.
	  * </summary>
	  */
	public void OnReceiveMessage(MechanismSwitchMessage a_Message)
	{
		// Switch messages are broadcast to every mechanism; only the one with the matching index
		// reacts.
		if (mechanismIndex == a_Message.mechanismIndex)
		{
			if (hingeMechanismControl == HingeMechanismContolEnum.MotorOnOff)
			{
				if (a_Message.isOn)
				{
					// The spring is switched off before the motor starts, and the motor off before
					// the spring takes hold, so the two never drive the joint together.
					UseSpring(false);
					UseMotor(true);
				}
				else
				{	
					UseMotor(false);
					UseSpring(true);
				}
			}
			else if (hingeMechanismControl == HingeMechanismContolEnum.SpringTargets)
			{
				UseMotor(false);
				UseSpring(true);
				
				JointSpring l_Spring = m_HingeJoint.spring;
				if (a_Message.isOn)
				{
					l_Spring.targetPosition = springTarget2;
				}
				else
				{
					l_Spring.targetPosition = springTarget1;
				}
				// JointSpring is a struct copy, so the changed value has to be assigned back to
				// take effect.
				m_HingeJoint.spring = l_Spring;
			}
		}
	}
	
	protected void UseMotor(bool a_UseMotor)
	{
		if (m_HingeJoint.useMotor != a_UseMotor)
		{
			// Changing the usage of the motor needs to refresh the motor variable.
			if (a_UseMotor)
			{
				// Reassigning the motor struct pushes its values back to the joint when the motor
				// is switched on again.
				m_HingeJoint.motor = m_HingeJoint.motor;
			}
			
			m_HingeJoint.useMotor = a_UseMotor;
		}
	}
	
	protected void UseSpring(bool a_UseSpring)
	{
		if (m_HingeJoint.useSpring != a_UseSpring)
		{
			// Changing the usage of the spring needs to refresh 
			// the target position of the spring.
			if (a_UseSpring && hingeMechanismControl == HingeMechanismContolEnum.MotorOnOff)
			{
				JointSpring l_Spring = m_HingeJoint.spring;
				// In motor mode the spring holds the current z angle, so the hinge stops where the
				// motor left it instead of snapping back.
				l_Spring.targetPosition = m_Transform.localRotation.eulerAngles.z;
				m_HingeJoint.spring = l_Spring;
			}
			
			m_HingeJoint.useSpring = a_UseSpring;
		}
	}
	
	protected void OnEnable()
	{
		// Registering in OnEnable ensures the mechanism is listening before any switch sends its
		// first message from Update, and again after it was disabled and enabled.
		MessageManager.mechanismSwitchMessage.Register(this);
	}
	
	/** <summary>
	  * Caches the transform, the rigidbody and the hinge joint.
	  * </summary>
	  */
	protected void Start()
	{
		m_Transform = transform;
		m_Rigidbody = rigidbody;
		m_HingeJoint = GetComponent<HingeJoint>();
	}
	
	protected void OnDisable()
    {
        MessageManager.mechanismSwitchMessage.Unregister(this);
    }
}
