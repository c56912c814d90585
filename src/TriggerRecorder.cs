/*
 * Keeps a list of the trigger colliders currently touched by this object or its child colliders.
 * At Start it adds a ChildTriggerRecorder to every collider's game object, including its own, and
 * those components report enter and exit events back here. Colliders on ignored layers are never
 * recorded, and each collider appears at most once.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class TriggerRecorder : MonoBehaviour
{
    protected Transform m_CachedTransform;

    public List<int> ignoreLayers = new List<int>();

    protected List<Collider> m_EnteredTriggers = new List<Collider>();

    protected Vector3 m_LastPositionWithoutCollision;

    public Transform CachedTransform
    {
        get
        {
            return m_CachedTransform;
        }
    }

    public Vector3 LastPositionWithoutCollision
    {
        get
        {
            return m_LastPositionWithoutCollision;
        }
    }

    public List<Collider> EnteredTriggers
    {
        get
        {
            return m_EnteredTriggers;
        }
    }

    protected void Start()
    {
        m_CachedTransform = transform;

        Collider[] l_Colliders = GetComponentsInChildren<Collider>();
        foreach (var l_Collider in l_Colliders)
        {
            ChildTriggerRecorder l_ChildTriggerRecorder = l_Collider.gameObject.AddComponent<ChildTriggerRecorder>();
            l_ChildTriggerRecorder.parentTriggerRecorder = this;
        }
    }

    public void TriggerEntered(Collider a_Collider)
    {
        // The duplicate check keeps a single entry even when several child colliders enter the
        // same trigger.
        if (!(ignoreLayers.Contains(a_Collider.gameObject.layer)) &&
            !(m_EnteredTriggers.Contains(a_Collider)))
        {
            m_EnteredTriggers.Add(a_Collider);
        }
    }

    public void TriggerLeft(Collider a_Collider)
    {
        if (m_EnteredTriggers.Contains(a_Collider))
        {
            m_EnteredTriggers.Remove(a_Collider);
        }
    }
}
