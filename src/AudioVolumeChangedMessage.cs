using UnityEngine;

/// <summary>
///	Volume changed message send by <see cref="AbstractAudioVolumeManager"/>
///	when one of the values changed.
/// </summary>
public class AudioVolumeChangedMessage : Message
{
}
