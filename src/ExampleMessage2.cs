using UnityEngine;

/// <summary>
/// Sample message type carrying a single float payload for listeners.
/// </summary>
public class ExampleMessage2 : Message
{
    public float floatInformation;
}
