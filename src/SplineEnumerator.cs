using UnityEngine;

/// <summary>
/// Walks along a spline by T. CurrentT stays within the first and last control point's T: a move
/// past an end stops there.
/// </summary>
public class SplineEnumerator<T> where T : ISplineControlPoint
{
	protected Spline<T> m_Spline;
	protected float m_CurrentT;

	/// <summary>
	/// Walks the given spline; it is read only when the enumerator moves.
	/// </summary>
	public SplineEnumerator(Spline<T> a_Spline)
	{
		m_Spline = a_Spline;
	}

	/// <summary>
	/// The T the enumerator stands at.
	/// </summary>
	public float CurrentT
	{
		get
		{
			return m_CurrentT;
		}
	}

	/// <summary>
	/// The point on the spline at CurrentT.
	/// </summary>
	public Vector3 CurrentPosition
	{
		get
		{
			return m_Spline.PositionAt(m_CurrentT);
		}
	}

	/// <summary>
	/// The direction of the spline at CurrentT, not normalized.
	/// </summary>
	public Vector3 CurrentTangent
	{
		get
		{
			return m_Spline.TangentAt(m_CurrentT);
		}
	}

	/// <summary>
	/// Moves to the first control point.
	/// </summary>
	public void MoveToStart()
	{
		m_CurrentT = m_Spline.FirstControlPoint.T;
	}

	/// <summary>
	/// Moves to the last control point.
	/// </summary>
	public void MoveToEnd()
	{
		m_CurrentT = m_Spline.LastControlPoint.T;
	}

	/// <summary>
	/// Moves to a_T, clamped to the spline.
	/// </summary>
	public void MoveTo(float a_T)
	{
		m_CurrentT = Mathf.Clamp(a_T, m_Spline.FirstControlPoint.T, m_Spline.LastControlPoint.T);
	}

	/// <summary>
	/// Moves forward by a_DeltaT, stopping at the end.
	/// </summary>
	public void MoveForward(float a_DeltaT)
	{
		MoveTo(m_CurrentT + a_DeltaT);
	}

	/// <summary>
	/// Moves backward by a_DeltaT, stopping at the start.
	/// </summary>
	public void MoveBackward(float a_DeltaT)
	{
		MoveTo(m_CurrentT - a_DeltaT);
	}

	/// <summary>
	/// Whether the enumerator stands at the first control point.
	/// </summary>
	public bool IsAtStart()
	{
		return m_CurrentT <= m_Spline.FirstControlPoint.T;
	}

	/// <summary>
	/// Whether the enumerator stands at the last control point.
	/// </summary>
	public bool IsAtEnd()
	{
		return m_CurrentT >= m_Spline.LastControlPoint.T;
	}
}
