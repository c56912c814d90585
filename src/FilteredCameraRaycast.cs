/*
 * Casts a ray from a camera through a screen point against a layer mask and stores the latest
 * result for callers to read. At Start it builds the mask and picks the camera to use. Subclasses
 * call RaycastScreenPoint and then read HitDetected and Hit.
 */
using UnityEngine;

public class FilteredCameraRaycast : MonoBehaviour
{
    public float raycastLength = float.PositiveInfinity;
    public bool includeCollisionLayers = true;
    public bool useCameraInGameObject;
    public Camera usedCamera;
    public LayerMask layers;

    /// <summary>
    /// A mask of 0 matches no layer, so rays hit nothing until InitializeCollisionLayerMask runs at
    /// Start.
    /// </summary>
    private int m_CollisionLayerMask = 0;
    private bool m_HitDetected;
    private RaycastHit m_Hit;

    public bool HitDetected
    {
        get
        {
            return m_HitDetected;
        }
    }

    public RaycastHit Hit
    {
        get
        {
            return m_Hit;
        }
    }

    public int CollisionLayerMask
    {
        get
        {
            return m_CollisionLayerMask;
        }
    }

    public void InitializeCollisionLayerMask()
    {
        m_CollisionLayerMask = layers;
        if (!includeCollisionLayers)
        {
            // This is a bitwise complement: with only layer 8 chosen, rays hit every layer except
            // 8.
            m_CollisionLayerMask = ~m_CollisionLayerMask;
        }
    }

    public void InitializeCamera()
    {
        if (useCameraInGameObject)
        {
            // camera is the component shortcut for the Camera attached to this game object.
            if (camera == null)
            {
                Debug.LogError("'useCameraInGameObject' is set, but there is no camera component in the game object!");
            }
            else
            {
                usedCamera = camera;
            }
        }
        else if (usedCamera == null)
        {
            Debug.LogError("'usedCamera' is not allowed to be null!");
        }
    }

    public void RaycastScreenPoint(Vector3 screenPoint)
    {
        Ray l_Ray = usedCamera.ScreenPointToRay(screenPoint);
        // HitDetected is overwritten on every call, so it only reflects the most recent ray.
        m_HitDetected = Physics.Raycast(l_Ray, out m_Hit, raycastLength, m_CollisionLayerMask);
    }

    protected virtual void Start()
    {
        InitializeCollisionLayerMask();
        InitializeCamera();
    }
}
