/*
 * Every frame, casts a ray from the mouse cursor through the filtered camera. On a hit, it moves
 * this object to the hit point plus positionOffset. On a miss, the object stays where it was.
 */
using UnityEngine;

public class FollowMouseOnLayer : FilteredCameraRaycast
{
    public Vector3 positionOffset;
    protected Transform m_CachedTransform;

    public Transform CachedTransform
    {
        get
        {
            return m_CachedTransform;
        }
    }

    protected override void Start()
    {
        base.Start();
        m_CachedTransform = transform;
    }

    protected void Update()
    {
        MouseRaycast();
    }

    protected void MouseRaycast()
    {
        RaycastScreenPoint(Input.mousePosition);
        if (HitDetected)
        {
            m_CachedTransform.position = Hit.point + positionOffset;
        }
    }
}
