/*
 * Maps values linearly from a source range onto a target range. The reciprocal of the source
 * length is precomputed so each call multiplies instead of dividing. The reciprocal is refreshed
 * wherever the source range is set: in the constructor, the SourceRange setter and SetSourceRange.
 */
using UnityEngine;

public struct RangeTransformation
{
    private FloatRange m_SourceRange;
								
    /// <summary>
    /// A default-constructed struct leaves this at 0, so TransformValue then returns the target's
    /// lower border.
    /// </summary>
    private float m_InverseDistanceSourceRange;
								
    private FloatRange m_TargetRange;

    public RangeTransformation(FloatRange a_SourceRange, FloatRange a_TargetRange)
    {
        m_SourceRange = a_SourceRange;
        m_TargetRange = a_TargetRange;

        // Equal source borders give a length of 0, which makes this reciprocal infinite.
        m_InverseDistanceSourceRange = 1.0f / m_SourceRange.Length;
    }

    public RangeTransformation(float a_LowerSourceRange, float a_UpperSourceRange, float a_LowerTargetRange, float a_UpperTargetRange)
        : this(new FloatRange(a_LowerSourceRange, a_UpperSourceRange), new FloatRange(a_LowerTargetRange, a_UpperTargetRange))
    { }

    public FloatRange SourceRange
    {
        get
        {
            return m_SourceRange;
        }
        set
        {
            m_SourceRange = value;
            m_InverseDistanceSourceRange = 1.0f / m_SourceRange.Length;
        }
    }

    public FloatRange TargetRange
    {
        get
        {
            return m_TargetRange;
        }
        set
        {
            m_TargetRange = value;
        }
    }

    public void SetSourceRange(float a_LowerSourceRange, float a_UpperSourceRange)
    {
        SourceRange = new FloatRange(a_LowerSourceRange, a_UpperSourceRange);
    }

    public void SetTargetRange(float a_LowerTargetRange, float a_UpperTargetRange)
    {
        TargetRange = new FloatRange(a_LowerTargetRange, a_UpperTargetRange);
    }

    public float TransformValue(float a_Value)
    {
        float l_TransformedValue = a_Value;

        l_TransformedValue -= SourceRange.LowerBorder;
        // For source [0,10], target [100,200] and value 5, the steps give 5, 0.5, 50 and then 150.
        l_TransformedValue *= m_InverseDistanceSourceRange;
        l_TransformedValue *= m_TargetRange.Length;
        l_TransformedValue += TargetRange.LowerBorder;

        return l_TransformedValue;
    }
}
