/*
 * Delivers a message synchronously to each registered listener, in the order they registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageSender<M> where M : Message
{

    protected LinkedList<IMessageListener<M>> m_Listeners = new LinkedList<IMessageListener<M>>();

    public void Register(IMessageListener<M> a_Listener)
    {
        // Registering a listener twice makes it receive each message twice. Unregister removes
        // only the first occurrence.
        m_Listeners.AddLast(a_Listener);
    }

    public void Unregister(IMessageListener<M> a_Listener)
    {
        m_Listeners.Remove(a_Listener);
    }

    public void SendMessage(M a_Message)
    {
        foreach (var l_Listener in m_Listeners)
        {
            l_Listener.OnReceiveMessage(a_Message);
        }
    }
}
