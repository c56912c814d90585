/*
 * Holds one static MessageSender per example message type. The first instance persists across
 * scene loads, and any later instance destroys its own game object. The senders are static, so
 * registration works whether or not an instance exists.
 */
using UnityEngine;

public class ExampleMessageManager : MonoBehaviour
{
    private static ExampleMessageManager s_Instance = null;

    public static MessageSender<ExampleMessage1> exampleMessage1 = new MessageSender<ExampleMessage1>();
    public static MessageSender<ExampleMessage2> exampleMessage2 = new MessageSender<ExampleMessage2>();

    protected void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
