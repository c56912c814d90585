using UnityEngine;

/// <summary>
/// Captures a range over floats. The borders are
/// included.
/// </summary>
public struct FloatRange
{
    private float m_LowerBorder;
    private float m_UpperBorder;

    /// <summary>
    /// Borders are neither checked nor swapped, so a lower border above the upper one gives a
    /// negative Length. A default FloatRange is [0, 0].
    /// </summary>
    public FloatRange(float a_LowerBorder, float a_UpperBorder)
    {
        m_LowerBorder = a_LowerBorder;
        m_UpperBorder = a_UpperBorder;
    }

    /// <summary>
    /// The smaller border of the range.
    /// </summary>
    public float LowerBorder
    {
        get
        {
            return m_LowerBorder;
        }
    }

    /// <summary>
    /// The bigger border of the range.
    /// </summary>
    public float UpperBorder
    {
        get
        {
            return m_UpperBorder;
        }
    }

    /// <summary>
    /// The distance between the two borders. If both
    /// borders are the same, the length is 0.
    /// </summary>
    public float Length
    {
        get
        {
            return m_UpperBorder - m_LowerBorder;
        }
    }

    public override string ToString()
    {
        return "[" + m_LowerBorder + ", " + m_UpperBorder + "]";
    }
}
