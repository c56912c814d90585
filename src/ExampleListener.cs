using UnityEngine;

/// <summary>
/// Receives both example message types, with one OnReceiveMessage overload per implemented listener
/// interface.
/// </summary>
public class ExampleListener : MonoBehaviour, IMessageListener<ExampleMessage1>, IMessageListener<ExampleMessage2>
{
    public void OnReceiveMessage(ExampleMessage1 a_Message)
    {
    }

    public void OnReceiveMessage(ExampleMessage2 a_Message)
    {
    }

    protected void OnEnable()
    {
        ExampleMessageManager.exampleMessage1.Register(this);
        ExampleMessageManager.exampleMessage2.Register(this);
    }

    /// <summary>
    /// Registration happens in OnEnable. After a disable, this object receives no further
    /// messages until it is enabled again.
    /// </summary>
    protected void OnDisable()
    {
        ExampleMessageManager.exampleMessage1.Unregister(this);
        ExampleMessageManager.exampleMessage2.Unregister(this);
    }
}
