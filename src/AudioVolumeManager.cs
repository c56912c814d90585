/*
 * Forwards the inherited volume-changed message to the shared audioVolumeChangedMessage channel.
 */
using UnityEngine;

public class AudioVolumeManager : AbstractAudioVolumeManager 
{
	protected override void SendAudioVolumeChangedMessage()
	{
		MessageManager.audioVolumeChangedMessage.SendMessage(m_AudioVolumeChangedMessage);
	}
}
