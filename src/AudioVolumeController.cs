/*
 * Registers this controller for the audio-volume-changed message and unregisters it, through the
 * hooks its base class defines.
 */
using UnityEngine;

public class AudioVolumeController : AbstractAudioVolumeController
{
    public AudioVolumeController()
    {
    }

    protected override void MessageManagerRegistration()
    {
        MessageManager.audioVolumeChangedMessage.Register( this );
    }

    protected override void MessageManagerUnregistration()
    {
        MessageManager.audioVolumeChangedMessage.Unregister( this );
    }
}
