/*
 * Forwards trigger enter and exit events from the collider on this game object to a parent
 * TriggerRecorder, which keeps the list of touched colliders.
 */
using UnityEngine;

public class ChildTriggerRecorder : MonoBehaviour {

	public TriggerRecorder parentTriggerRecorder;

	// Use this for initialization
    protected void Start()
    {
        if (parentTriggerRecorder == null)
        {
            Debug.LogError("'parentTriggerRecorder' is null!");
        }
    }

    public void OnTriggerEnter(Collider a_Collider)
    {
        parentTriggerRecorder.TriggerEntered(a_Collider);
    }

    public void OnTriggerExit(Collider a_Collider)
    {
        parentTriggerRecorder.TriggerLeft(a_Collider);
    }
}
