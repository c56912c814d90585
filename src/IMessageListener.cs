using UnityEngine;

// Interface for recipients.
public interface IMessageListener<M> where M : Message
{
	/// <summary>
	/// A class handles several message types by implementing this interface once per type.
	/// </summary>
	void OnReceiveMessage(M a_Message);
}
