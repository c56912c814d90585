using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A Catmull-Rom spline through its control points, ordered by their T. The end points are
/// repeated, so the curve passes through every control point.
/// </summary>
public class Spline<T> where T : ISplineControlPoint
{
	protected List<T> m_ControlPoints = new List<T>();

	/// <summary>
	/// The control points; Initialize orders them by T.
	/// </summary>
	public List<T> ControlPoints
	{
		get
		{
			return m_ControlPoints;
		}
	}

	/// <summary>
	/// The control point with the smallest T.
	/// </summary>
	public T FirstControlPoint
	{
		get
		{
			return m_ControlPoints[0];
		}
	}

	/// <summary>
	/// The control point with the largest T.
	/// </summary>
	public T LastControlPoint
	{
		get
		{
			return m_ControlPoints[m_ControlPoints.Count - 1];
		}
	}

	/// <summary>
	/// Sorts the control points by T and gives each the factor that turns t into the 0..1
	/// parameter of the segment it starts. The last point starts no segment and gets 0.
	/// </summary>
	public void Initialize()
	{
		m_ControlPoints.Sort(new SplineControlPointComparer<T>());
		for (int i = 0; i < m_ControlPoints.Count; ++i)
		{
			float l_Length = i + 1 < m_ControlPoints.Count ? m_ControlPoints[i + 1].T - m_ControlPoints[i].T : 0.0f;
			m_ControlPoints[i].TDivisionFactor = l_Length > 0.0f ? 1.0f / l_Length : 0.0f;
		}
	}

	/// <summary>
	/// The point on the curve at t (clamped to the first and last control point's T).
	/// </summary>
	public Vector3 PositionAt(float a_T)
	{
		Vector3 l_P0, l_P1, l_P2, l_P3;
		float l_U = SegmentAt(a_T, out l_P0, out l_P1, out l_P2, out l_P3);
		return 0.5f * ((2.0f * l_P1) + (l_P2 - l_P0) * l_U + (2.0f * l_P0 - 5.0f * l_P1 + 4.0f * l_P2 - l_P3) * l_U * l_U
			+ (3.0f * l_P1 - l_P0 - 3.0f * l_P2 + l_P3) * l_U * l_U * l_U);
	}

	/// <summary>
	/// The curve's derivative by the segment parameter at t: it points along the curve.
	/// </summary>
	public Vector3 TangentAt(float a_T)
	{
		Vector3 l_P0, l_P1, l_P2, l_P3;
		float l_U = SegmentAt(a_T, out l_P0, out l_P1, out l_P2, out l_P3);
		return 0.5f * ((l_P2 - l_P0) + 2.0f * (2.0f * l_P0 - 5.0f * l_P1 + 4.0f * l_P2 - l_P3) * l_U
			+ 3.0f * (3.0f * l_P1 - l_P0 - 3.0f * l_P2 + l_P3) * l_U * l_U);
	}

	/// <summary>
	/// The length along the curve, measured in a_StepsPerSegment straight steps per segment.
	/// </summary>
	public float SplineLength(int a_StepsPerSegment)
	{
		float l_Length = 0.0f;
		for (int i = 0; i + 1 < m_ControlPoints.Count; ++i)
		{
			float l_StartT = m_ControlPoints[i].T;
			float l_Step = (m_ControlPoints[i + 1].T - l_StartT) / a_StepsPerSegment;
			Vector3 l_Previous = PositionAt(l_StartT);
			for (int j = 1; j <= a_StepsPerSegment; ++j)
			{
				Vector3 l_Current = PositionAt(j == a_StepsPerSegment ? m_ControlPoints[i + 1].T : l_StartT + j * l_Step);
				l_Length += Vector3.Distance(l_Previous, l_Current);
				l_Previous = l_Current;
			}
		}
		return l_Length;
	}

	/// <summary>
	/// The four points around the segment that holds t, and t as that segment's 0..1 parameter.
	/// </summary>
	protected float SegmentAt(float a_T, out Vector3 a_P0, out Vector3 a_P1, out Vector3 a_P2, out Vector3 a_P3)
	{
		int l_LastIndex = m_ControlPoints.Count - 1;
		int i = 0;
		while (i < l_LastIndex - 1 && a_T >= m_ControlPoints[i + 1].T)
		{
			++i;
		}
		a_P1 = m_ControlPoints[i].Position;
		a_P2 = m_ControlPoints[Mathf.Min(i + 1, l_LastIndex)].Position;
		a_P0 = m_ControlPoints[Mathf.Max(i - 1, 0)].Position;
		a_P3 = m_ControlPoints[Mathf.Min(i + 2, l_LastIndex)].Position;
		return Mathf.Clamp01((a_T - m_ControlPoints[i].T) * m_ControlPoints[i].TDivisionFactor);
	}
}
