using UnityEngine;

/// <summary>
/// Walks along a spline by T. CurrentT stays within the first and last control point's T: a move
/// past an end stops there.
/// </summary>
public class SplineEnumerator<T> where T : ISplineControlPoint
{
	protected Spline<T> m_Spline;
	protected float m_CurrentT;

	public SplineEnumerator(Spline<T> a_Spline)
	{
		m_Spline = a_Spline;
	}

	public float CurrentT
	{
		get
		{
			return m_CurrentT;
		}
	}

	public Vector3 CurrentPosition
	{
		get
		{
			return m_Spline.PositionAt(m_CurrentT);
		}
	}

	public Vector3 CurrentTangent
	{
		get
		{
			return m_Spline.TangentAt(m_CurrentT);
		}
	}

	public void MoveToStart()
	{
		m_CurrentT = m_Spline.FirstControlPoint.T;
	}

	public void MoveToEnd()
	{
		m_CurrentT = m_Spline.LastControlPoint.T;
	}

	public void MoveTo(float a_T)
	{
		m_CurrentT = Mathf.Clamp(a_T, m_Spline.FirstControlPoint.T, m_Spline.LastControlPoint.T);
	}

	public void MoveForward(float a_DeltaT)
	{
		MoveTo(m_CurrentT + a_DeltaT);
	}

	public void MoveBackward(float a_DeltaT)
	{
		MoveTo(m_CurrentT - a_DeltaT);
	}

	public bool IsAtStart()
	{
		return m_CurrentT <= m_Spline.FirstControlPoint.T;
	}

	public bool IsAtEnd()
	{
		return m_CurrentT >= m_Spline.LastControlPoint.T;
	}
}
