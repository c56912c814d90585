/*
 * Spline control point backed by a transform. Position reads and writes the world position, while
 * T and TDivisionFactor are plain stored values. The transform is cached lazily, so Position works
 * even before Start runs.
 */
using UnityEngine;

public class SplineControlPointComponent : MonoBehaviour, ISplineControlPoint
{
    /// <summary>
    /// Serialized so the value can be set in the Unity inspector.
    /// </summary>
    [SerializeField]
    protected float t;
	protected float m_TDivisionFactor;
    protected Transform m_CachedTransform;

    public Transform CachedTransform
    {
        get
        {
            if (m_CachedTransform == null)
            {
                m_CachedTransform = transform;
            }
            return m_CachedTransform;
        }
    }

    public float T
    {
        get
        {
            return t;
        }
        set
        {
            t = value;
        }
    }

	public Vector3 Position
	{
		get
		{
            return CachedTransform.position;
		}
		set
		{
			CachedTransform.position = value;
		}
	}

    public float TDivisionFactor
    {
        get
        {
            return m_TDivisionFactor;
        }
        set
        {
            m_TDivisionFactor = value;
        }
    }

    protected virtual void Start()
    {
        m_CachedTransform = transform;
    }
}
