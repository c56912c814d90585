/*
 * Keeps the camera-framing settings for an object: height offset, distance modifier and look-ahead
 * limits. A current set starts as the default set in Awake and can be swapped for another set or
 * reset.
 */
using UnityEngine;

[System.Serializable]
public class CameraTargetAttributes
{
    public float heightOffset;
    public float distanceModifier = 1.0f;
    public float velocityLookAhead = 0.15f;
    public Vector2 maximumLookAhead = new Vector2(3, 3);
}

public class CameraTarget : MonoBehaviour
{
    public CameraTargetAttributes defaultCameraTargetAttributes;

    protected CameraTargetAttributes m_CurrentCameraTargetAttributes;
    protected Transform m_CachedTransform;

    public CameraTargetAttributes CurrentCameraTargetAttributes
    {
        get { return m_CurrentCameraTargetAttributes; }
    }

    public Transform CachedTransform
    {
        get { return m_CachedTransform; }
    }

    protected void Awake()
    {
        m_CachedTransform = transform;
        UseDefaultCameraTargetAttributes();
    }

    public void UseDefaultCameraTargetAttributes()
    {
        // This shares the default object rather than copying it, so edits made through
        // CurrentCameraTargetAttributes also change the defaults.
        m_CurrentCameraTargetAttributes = defaultCameraTargetAttributes;
    }

    public void ReplaceCameraTargetAttributes( CameraTargetAttributes a_CameraTargetAttributes )
    {
        m_CurrentCameraTargetAttributes = a_CameraTargetAttributes;
    }
}
