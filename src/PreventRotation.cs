/*
 * Records the object's world rotation at Start and restores it every frame, so rotation from a
 * parent or from physics is undone.
 */
using UnityEngine;

public class PreventRotation : MonoBehaviour 
{
    protected Transform m_Transform;
    protected Quaternion m_Rotation;

    protected void Start()
    {
        m_Transform = transform;
        m_Rotation = m_Transform.rotation;
    }

	// Update is called once per frame
	protected void Update() 
    {
        m_Transform.rotation = m_Rotation;
	}
}
