/*
 * Abstract base class that every message type sent through MessageSender must derive from.
 */
using UnityEngine;

public abstract partial class Message
{
    protected Message()
    {
    }
}
