/*
 * Builds a spline from the SplineControlPointComponent objects on this object and its children.
 * Initialize clears and refills the control point list, then initializes the spline.
 */
using UnityEngine;

public class SplineComponent : MonoBehaviour
{
	protected Spline<SplineControlPointComponent> m_Spline;

    public Spline<SplineControlPointComponent> Spline
    {
        get
        {
            // This only runs Initialize when the property is read before Start. Start creates an
            // empty spline, after which Initialize must be called explicitly to fill it.
            if (m_Spline == null)
            {
                Initialize();
            }
            return m_Spline;
        }
    }

    public SplineEnumerator<SplineControlPointComponent> SplineEnumerator
    {
        get
        {
            // Reads the field without the lazy Initialize, so the enumerator may wrap an empty or
            // null spline.
            return new SplineEnumerator<SplineControlPointComponent>(m_Spline);
        }
    }

    protected void CreateSpline()
    {
        if (m_Spline == null)
        {
            m_Spline = new Spline<SplineControlPointComponent>();
        }
    }

	public void Initialize()
	{
        CreateSpline();

        m_Spline.ControlPoints.Clear();
		SplineControlPointComponent[] l_ListOfSplineControlPointComponents = GetComponentsInChildren<SplineControlPointComponent>();
		foreach (SplineControlPointComponent l_SplineControlPointComponent in l_ListOfSplineControlPointComponents)
		{
			m_Spline.ControlPoints.Add(l_SplineControlPointComponent);
		}

		m_Spline.Initialize();
	}

    protected virtual void Start()
    {
        CreateSpline();
    }
}
