using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spline to line mesh support.
/// This support class primarily works together with the mesh generator class
/// and splines as they are provided as assets
///
/// It's mainly aimed to provide spline mesh support
/// which in the early stages of production usually looks
/// like a non textured version of the world with all
/// control points inside rather then uniform distances.
/// </summary>
public class SplineToLineMeshSupport
{
    public SplineToLineMeshSupport()
    {
    }

    /// <summary>
    /// Returns a list of world points that lie upon the spline in a fixed distance.
    /// The transform provided may be used to modify or retrieve points in it's local space.
    /// Although it's not needed soley for that purpose, it's the case in this usercase.
    /// </summary>
    /// <param name="a_Transform">The world transform</param>
    /// <param name="a_Spline">The spline you wish to retrieve points from</param>
    /// <param name="a_StartT">The spline t value in which to begin</param>
    /// <param name="a_EndT">The spline t value in which to end</param>
    /// <param name="a_SegmentCount">
    /// The count of segments that should be placed across the tface in which to
    /// traverse the defined range of the spline.
    /// </param>
    /// <returns>The points for a fixed distance spline.</returns>
    public static List<Vector3> PointsOfSpline<T>(Transform a_Transform, Spline<T> a_Spline, float a_StartT, float a_EndT,
        int a_SegmentCount) where T : ISplineControlPoint
    {
        var l_Result = new List<Vector3>();

        // Step in T per segment; its sign picks the branch. Example: start 0, end 1, 4 segments
        // gives 0.25. When start equals end the factor is zero and the downwards branch runs.
        var l_Factor = (a_EndT - a_StartT)/a_SegmentCount;
        var l_Enumerator = new SplineEnumerator<T>(a_Spline);

        if (l_Factor > 0)
        {
            //Upwards
            l_Enumerator.MoveTo(a_StartT);

            // Samples stop before the end. The end point is added separately below, so it is
            // always last even when the steps do not land on it.
            while (l_Enumerator.CurrentT < a_EndT)
            {
                // Points are stored in a_Transform's local space, not in world space.
                l_Result.Add(a_Transform.InverseTransformPoint(l_Enumerator.CurrentPosition));
                l_Enumerator.MoveForward(l_Factor);
            }

            //Add the very last point
            l_Enumerator.MoveTo(a_EndT);
            l_Result.Add(a_Transform.InverseTransformPoint(l_Enumerator.CurrentPosition));
        }
        else
        {
            //Downwards.
            l_Factor = -l_Factor;
            // The factor was made positive above, so this branch steps backward by the same amount
            // as the upwards one steps forward.
            l_Enumerator.MoveTo(a_StartT);

            while (l_Enumerator.CurrentT > a_EndT)
            {
                l_Result.Add(a_Transform.InverseTransformPoint(l_Enumerator.CurrentPosition));
                l_Enumerator.MoveBackward(l_Factor);
            }

            //Add the very last point
            l_Enumerator.MoveTo(a_EndT);
            l_Result.Add(a_Transform.InverseTransformPoint(l_Enumerator.CurrentPosition));
        }

        return l_Result;
    }
}


public class SplineControlPoint : ISplineControlPoint
{
    protected float t;
    protected float m_TDivisionFactor;
    protected Vector3 m_Position = Vector3.zero;

    public SplineControlPoint()
    {
    }

    public float T
    {
        set { t = value; }
        get { return t; }
    }

    public Vector3 Position
    {
        set { m_Position = value; }
        get { return m_Position; }
    }

    public float TDivisionFactor
    {
        set { m_TDivisionFactor = value; }
        get { return m_TDivisionFactor; }
    }
}

public class SplineControlPointComparer<T> : IComparer<T> where T : ISplineControlPoint
{
    public SplineControlPointComparer()
    {
    }

    /// <summary>
    /// Sorts by T, smallest first. Equal T values compare as equal.
    /// </summary>
    public int Compare(T a, T b)
    {
        if (a.T < b.T)
        {
            return -1;
        }
        else if (a.T == b.T)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}

/// <summary>
/// Spline mesh generator.
/// This class will generate a line spline mesh from a spline, which may be used as a guide.
/// </summary>
public class SplineMeshGenerator
{
    public SplineMeshGenerator()
    {
    }

    /// <summary>
    /// Generate a line spline mesh from provided spline.
    /// </summary>
    /// <param name="a_Spline">The spline in which to use as generator blueprint</param>
    /// <param name="a_SegmentCount">How many segments should be added to the mesh</param>
    /// <param name="a_LineThickness">The thickness/width of the line spline</param>
    /// <param name="a_Normal">
    /// The normal of the mesh face. In case of a spline XZ plane this would be straight up.
    /// </param>
    /// <returns>Generated line mesh</returns>
    public static Mesh SplineMesh<T>(Spline<T> a_Spline, int a_SegmentCount, float a_LineThickness, Vector3 a_Normal)
        where T : ISplineControlPoint
    {
        var l_Mesh = new Mesh();

        // Each sample gives two vertices, one on each side of the line, and there are
        // a_SegmentCount + 1 samples. Example: 4 segments gives 10 vertices and 24 triangle
        // indices.
        var l_VertexCount = (a_SegmentCount + 1)*2;
        var l_Vertices = new Vector3[l_VertexCount];
        var l_Normals = new Vector3[l_VertexCount];
        var l_Uvs = new Vector2[l_VertexCount];
        // Each segment is a quad of two triangles with three indices each.
        var l_Triangles = new int[a_SegmentCount*2*3];

        // Samples are spread evenly over T, from the first control point to the last.
        var l_Factor = (a_Spline.LastControlPoint.T - a_Spline.FirstControlPoint.T)/a_SegmentCount;
        // Half the width goes on each side of the centre line.
        var l_Thickness = 0.5f*a_LineThickness;

        var l_Enumerator = new SplineEnumerator<T>(a_Spline);
        l_Enumerator.MoveToStart();

        var l_Position = l_Enumerator.CurrentPosition;
        var l_Tangent = l_Enumerator.CurrentTangent;
        // The side offset is perpendicular to both the normal and the tangent. Where the tangent
        // is parallel to the normal the cross product is zero, Normalize leaves it zero, and both
        // vertices collapse onto the centre.
        var l_PreCross = Vector3.Cross(a_Normal, l_Tangent);

        l_PreCross.Normalize();
        l_PreCross *= l_Thickness;

        var l_FirstPos = l_Position + l_PreCross;
        var l_FirstNeg = l_Position - l_PreCross;

        var l_PrevPointA = l_FirstPos;
        var l_PrevPointB = l_FirstNeg;
        var l_PrevTangent = l_Tangent;

        l_Vertices[0] = l_FirstPos;
        l_Vertices[1] = l_FirstNeg;

        l_Normals[0] = a_Normal;
        l_Normals[1] = a_Normal;

        // U is always 0.5. V is 1 on the positive side and 0 on the negative side.
        l_Uvs[0] = new Vector2(0.5f, 1.0f);
        l_Uvs[1] = new Vector2(0.5f, 0.0f);

        // The enumerator is moved ahead one step, so each loop pass reads the far end of its
        // segment.
        l_Enumerator.MoveForward(l_Factor);

        bool l_IsNormalCorrect = true;

        for (var i = 0; i < a_SegmentCount; i++)
        {
            //Determine the vertex index.
            var l_VertexIndex = (i + 1)*2;

            l_Position = l_Enumerator.CurrentPosition;
            l_Tangent = l_Enumerator.CurrentTangent;

            l_PreCross = Vector3.Cross(a_Normal, l_Tangent);
            l_PreCross.Normalize();
            l_PreCross *= l_Thickness;

            l_FirstPos = l_Position + l_PreCross;
            l_FirstNeg = l_Position - l_PreCross;

            l_Vertices[l_VertexIndex] = l_FirstPos;
            l_Vertices[l_VertexIndex + 1] = l_FirstNeg;

            l_Normals[l_VertexIndex] = a_Normal;
            l_Normals[l_VertexIndex + 1] = a_Normal;

            l_Enumerator.MoveForward(l_Factor);

            // Now the base index of the previous pair, so this quad uses vertices 2i to 2i+3.
            // Example: i = 1 uses 2, 3, 4 and 5.
            l_VertexIndex = i*2;

            var l_TriangleIndex = i*6;

            //http://gamedev.stackexchange.com/questions/943/checking-direction-between-two-vectors
            var l_DotA = Vector3.Dot(l_Tangent, l_PrevTangent);
            // B and C are negative when both new vertices lie behind the previous sample along the
            // previous tangent. A is negative when the tangent has reversed.
            var l_DotB = Vector3.Dot(l_PrevTangent, l_FirstPos - l_PrevPointA);
            var l_DotC = Vector3.Dot(l_PrevTangent, l_FirstNeg - l_PrevPointA);

            // D and E are negative when both previous vertices lie behind the new sample along the
            // current tangent.
            var l_DotD = Vector3.Dot(l_Tangent, l_PrevPointA - l_FirstPos);
            var l_DotE = Vector3.Dot(l_Tangent, l_PrevPointB - l_FirstPos);

            // The winding of the quad is chosen from how the new pair sits relative to the
            // previous one.
            if (l_DotB < 0 && l_DotC < 0)
            {
                if (l_DotA < 0)
                {
                    // Records that the strip's sides have swapped. The flag carries over into
                    // later segments.
                    l_IsNormalCorrect = !l_IsNormalCorrect;

                    l_Triangles[l_TriangleIndex + 0] = l_VertexIndex + 3;
                    l_Triangles[l_TriangleIndex + 1] = l_VertexIndex + 1;
                    l_Triangles[l_TriangleIndex + 2] = l_VertexIndex + 0;

                    l_Triangles[l_TriangleIndex + 3] = l_VertexIndex + 2;
                    l_Triangles[l_TriangleIndex + 4] = l_VertexIndex + 1;
                    l_Triangles[l_TriangleIndex + 5] = l_VertexIndex + 3;
                }
                else
                {
                    l_Triangles[l_TriangleIndex + 0] = l_VertexIndex + 2;
                    l_Triangles[l_TriangleIndex + 1] = l_VertexIndex + 1;
                    l_Triangles[l_TriangleIndex + 2] = l_VertexIndex + 0;

                    l_Triangles[l_TriangleIndex + 3] = l_VertexIndex + 1;
                    l_Triangles[l_TriangleIndex + 4] = l_VertexIndex + 2;
                    l_Triangles[l_TriangleIndex + 5] = l_VertexIndex + 3;
                }
            }
            else
            {
                if (l_DotD < 0 && l_DotE < 0)
                {
                    if (l_DotA < 0)
                    {
                        l_Triangles[l_TriangleIndex + 0] = l_VertexIndex + 1;
                        l_Triangles[l_TriangleIndex + 1] = l_VertexIndex + 2;
                        l_Triangles[l_TriangleIndex + 2] = l_VertexIndex + 0;

                        l_Triangles[l_TriangleIndex + 3] = l_VertexIndex + 2;
                        l_Triangles[l_TriangleIndex + 4] = l_VertexIndex + 1;
                        l_Triangles[l_TriangleIndex + 5] = l_VertexIndex + 3;
                    }
                    else
                    {
                        l_Triangles[l_TriangleIndex + 0] = l_VertexIndex + 1;
                        l_Triangles[l_TriangleIndex + 1] = l_VertexIndex + 2;
                        l_Triangles[l_TriangleIndex + 2] = l_VertexIndex + 0;

                        l_Triangles[l_TriangleIndex + 3] = l_VertexIndex + 2;
                        l_Triangles[l_TriangleIndex + 4] = l_VertexIndex + 1;
                        l_Triangles[l_TriangleIndex + 5] = l_VertexIndex + 3;
                    }
                }
                else
                {
                    // In this case neither pair lies wholly behind the other, so the sides count
                    // as crossed.
                    l_IsNormalCorrect = !l_IsNormalCorrect;

                    l_Triangles[l_TriangleIndex + 0] = l_VertexIndex + 1;
                    l_Triangles[l_TriangleIndex + 1] = l_VertexIndex + 2;
                    l_Triangles[l_TriangleIndex + 2] = l_VertexIndex + 0;

                    l_Triangles[l_TriangleIndex + 3] = l_VertexIndex + 0;
                    l_Triangles[l_TriangleIndex + 4] = l_VertexIndex + 2;
                    l_Triangles[l_TriangleIndex + 5] = l_VertexIndex + 3;
                }
            }

            // V is swapped for the new pair while the sides are swapped, so the texture keeps its
            // orientation across the flip.
            if (l_IsNormalCorrect)
            {
                l_Uvs[l_VertexIndex + 2] = new Vector2(0.5f, 1.0f);
                l_Uvs[l_VertexIndex + 3] = new Vector2(0.5f, 0.0f);
            }
            else
            {
                l_Uvs[l_VertexIndex + 2] = new Vector2(0.5f, 0.0f);
                l_Uvs[l_VertexIndex + 3] = new Vector2(0.5f, 1.0f);
            }

            // Carried over for the next segment's direction tests.
            l_PrevPointA = l_FirstPos;
            l_PrevPointB = l_FirstNeg;
            l_PrevTangent = l_Tangent;
        }

        // Vertices must be assigned before triangles, because Unity checks triangle indices
        // against the current vertex count.
        l_Mesh.vertices = l_Vertices;
        l_Mesh.triangles = l_Triangles;
        l_Mesh.normals = l_Normals;
        l_Mesh.uv = l_Uvs;

        return l_Mesh;
    }

    /// <summary>
    /// Raycast hit within maximum raycast distance of mesh.
    /// </summary>
    /// <param name="a_Spline">The spline which was used as blueprint for the generted mesh</param>
    /// <param name="a_SegmentCount">The segment count</param>
    /// <param name="a_Hit">The raycast hit from a raycast against the mesh's collider</param>
    /// <returns>Returns the estimated T value for the spline.</returns>
    public static float GetTAtRaycastHit<T>(Spline<T> a_Spline, int a_SegmentCount, RaycastHit a_Hit)
        where T : ISplineControlPoint
    {
        // There are two triangles per segment, so integer division gives the segment. Example:
        // triangle 5 is segment 2.
        var l_SegmentT = a_Hit.triangleIndex/2;
        // Returns the middle of the segment, counted from zero rather than from the first control
        // point's T. Example: range 0 to 1 over 4 segments with triangle 5 gives (2 + 0.5) * 0.25
        // = 0.625.
        var l_Factor = (a_Spline.LastControlPoint.T - a_Spline.FirstControlPoint.T)/a_SegmentCount;

        //Special thed division factor can not be used here, for the division is continuous between
        //t 0 and 1.

        return (l_SegmentT + 0.5f)*l_Factor;
    }
}
