/*
 * Static vector and float helpers. They reflect a vector across a plane given by its normal,
 * reject NaN or infinite floats and vectors, and map a value linearly from one range onto another.
 */
using UnityEngine;

public class MathSupport
{
    public static Vector3 MirrorVectorAtPlaneWithNormal(Vector3 a_Vector, Vector3 a_Normal)
    {
        Vector3 l_MirroredVector;

        float l_DotResult = Vector3.Dot(a_Vector, a_Normal);
        // A vector lying in the plane, or any vector when the normal is zero, is returned
        // unchanged, so the division below is skipped.
        if (Mathf.Approximately(l_DotResult, 0.0f))
        {
            l_MirroredVector = a_Vector;
        }
        else
        {
            float l_NormalSqrMagnitude = Vector3.SqrMagnitude(a_Normal);
            // This removes twice the projection onto the normal, so the normal need not have unit
            // length. For example, (1,-1,0) with normal (0,2,0) gives dot -2 and factor 1, and the
            // result is (1,1,0).
            float l_ParallelVectorFactor = -2 * l_DotResult / l_NormalSqrMagnitude;
            l_MirroredVector = a_Vector + l_ParallelVectorFactor * a_Normal;
        }

        return l_MirroredVector;
    }

    public static bool IsValidFloat(float a_Float)
    {
        bool l_IsValidFloat = true;

        if (float.IsInfinity(a_Float) || float.IsNaN(a_Float))
        {
            l_IsValidFloat = false;
        }

        return l_IsValidFloat;
    }

    public static bool IsValidVector3(Vector3 a_Vector3)
    {
        return (IsValidFloat(a_Vector3.x) &&
                IsValidFloat(a_Vector3.y) &&
                IsValidFloat(a_Vector3.z));
    }

    public static float LinearRangeTransformation(float a_Value1, float a_Lower1, float a_Upper1, float a_Lower2, float a_Upper2)
    {
        float l_Value2;
        float l_Range1 = a_Upper1 - a_Lower1;
        float l_Range2 = a_Upper2 - a_Lower2;
        l_Value2 = a_Value1;
        l_Value2 -= a_Lower1;
        // For example, 5 from [0,10] onto [100,200] becomes 0.5 here and 150 in the end. Equal
        // source borders divide by zero.
        l_Value2 /= l_Range1;
        l_Value2 *= l_Range2;
        l_Value2 += a_Lower2;

        return l_Value2;
    }
}
