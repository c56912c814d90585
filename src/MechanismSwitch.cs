using UnityEngine;

/** <summary>
  * A switch for a linked mechanism. It is toggled when a marble is inside its trigger
  * and the 'Down' button is pressed, optionally switching off again after a timer.
  * </summary>
  */
public class MechanismSwitch : MonoBehaviour
{
	public int mechanismIndex;
	
	public	bool	hasTimer = false;
	public float	timerDuration = 5;
	protected float	m_PassedTime;
	
	public	bool	isOnAtStart;
	protected bool	m_IsOn;
	
	/// <summary>
	/// Only a LevelEgg inside the trigger allows the switch to be toggled by the 'Down' button.
	/// </summary>
	protected	bool	m_MarbleTouchesTrigger;
	
	protected MechanismSwitchMessage	m_MechanismSwitchMessage = new MechanismSwitchMessage();
	
	protected void ActivateMechanism()
	{
		m_IsOn = true;
	}
	
	protected void DeactivateMechanism()
	{
		m_IsOn = false;
	}
	
	protected void StartTimer()
	{
		m_IsOn = true;
		
		m_PassedTime = 0;
	}
	
	protected void StopTimer()
	{
		m_IsOn = false;
		
		m_PassedTime = 0;
	}
	
	protected void Start()
	{		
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
		
		m_MechanismSwitchMessage.mechanismIndex = mechanismIndex;
	}
	
	/** <summary>
	  * Changes the state of the switch if a marble tiggers it.
	  * </summary>
	  */
	protected void Update()
	{
		if (m_MarbleTouchesTrigger && Input.GetButtonDown("Down"))
		{
			if (hasTimer)
			{
				// With a timer, pressing again restarts the countdown instead of turning the
				// switch off.
				StartTimer();
			}
			else
			{
				if (m_IsOn)
				{
					DeactivateMechanism();
				}
				else
				{
					ActivateMechanism();
				}
			}
		}
		
		if (hasTimer && m_IsOn)
		{
			// The countdown only runs while on; above timerDuration seconds the switch turns off
			// and the timer resets.
			m_PassedTime += Time.deltaTime;
			if(m_PassedTime > timerDuration)
			{
				StopTimer();
			}
		}
		
		m_MechanismSwitchMessage.isOn = m_IsOn;
		// Sent every frame, so the linked mechanism re-applies the state continuously.
		MessageManager.mechanismSwitchMessage.SendMessage(m_MechanismSwitchMessage);
	}
	
	/** <summary>
	  * Checks the marbles touching state.
	  * </summary>
	  * 
	  * <param name="a_Collider">
	  * A <see cref="Collider"/>.
	  * </param>
	  */
	protected void OnTriggerEnter(Collider a_Collider)
	{
		LevelEgg l_LevelEgg = a_Collider.GetComponent<LevelEgg>();
		if (l_LevelEgg != null)
		{
			m_MarbleTouchesTrigger = true;
		}
	}
	
	/** <summary>
	  * Checks the marbles touching state.
	  * </summary>
	  * 
	  * <param name="a_Collider">
	  * A <see cref="Collider"/>.
	  * </param>
	  */
	protected void OnTriggerExit(Collider a_Collider)
	{
		LevelEgg l_LevelEgg = a_Collider.GetComponent<LevelEgg>();
		if (l_LevelEgg != null)
		{
			m_MarbleTouchesTrigger = false;
		}
	}
}
