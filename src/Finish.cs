using UnityEngine;

/** <summary>
  * A class for a finish flag.
  * </summary>
  */
public class Finish : MonoBehaviour
{
	protected FinishedMessage m_FinishedMessage = new FinishedMessage();
	
	/** <summary>
	  * Sends a finished message if a marble reaches the finish.
	  * </summary>
	  * 
	  * <param name="a_Collider">
	  * The attached <see cref="Collider"/>.
	  * </param>
	  */
	protected void OnTriggerEnter(Collider a_Collider)
	{
		LevelEgg l_LevelEgg = a_Collider.GetComponent<LevelEgg>();
		if (l_LevelEgg != null)
		{
			// One shared message instance is sent on every entry, so the finish can fire more than
			// once if the marble re-enters.
			MessageManager.finishedMessage.SendMessage(m_FinishedMessage);
		}
	}
}
