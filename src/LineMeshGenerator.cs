using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a flat strip mesh along a line of points, as SplineMeshGenerator does along a spline.
/// </summary>
public class LineMeshGenerator : MonoBehaviour
{
	protected Mesh m_GeneratedMesh;

	/// <summary>
	/// The mesh the last RecalculateMesh built.
	/// </summary>
	public Mesh GeneratedMesh
	{
		get
		{
			return m_GeneratedMesh;
		}
	}

	/// <summary>
	/// Two vertices per point, offset to both sides by cross(normal, direction) times half the
	/// width, and two triangles per segment. Fewer than two points give an empty mesh.
	/// </summary>
	public void RecalculateMesh(List<Vector3> a_Points, float a_Width, Vector3 a_Normal)
	{
		m_GeneratedMesh = new Mesh();
		if (a_Points.Count < 2)
		{
			return;
		}
		int l_Count = a_Points.Count;
		Vector3[] l_Vertices = new Vector3[l_Count * 2];
		Vector3[] l_Normals = new Vector3[l_Count * 2];
		Vector2[] l_Uvs = new Vector2[l_Count * 2];
		int[] l_Triangles = new int[(l_Count - 1) * 6];
		for (int i = 0; i < l_Count; ++i)
		{
			Vector3 l_Direction = a_Points[Mathf.Min(i + 1, l_Count - 1)] - a_Points[Mathf.Max(i - 1, 0)];
			Vector3 l_Side = Vector3.Cross(a_Normal, l_Direction).normalized * (0.5f * a_Width);
			l_Vertices[i * 2] = a_Points[i] + l_Side;
			l_Vertices[i * 2 + 1] = a_Points[i] - l_Side;
			l_Normals[i * 2] = a_Normal;
			l_Normals[i * 2 + 1] = a_Normal;
			float l_U = (float)i / (l_Count - 1);
			l_Uvs[i * 2] = new Vector2(l_U, 1.0f);
			l_Uvs[i * 2 + 1] = new Vector2(l_U, 0.0f);
		}
		for (int i = 0; i < l_Count - 1; ++i)
		{
			l_Triangles[i * 6 + 0] = i * 2 + 1;
			l_Triangles[i * 6 + 1] = i * 2 + 2;
			l_Triangles[i * 6 + 2] = i * 2 + 0;
			l_Triangles[i * 6 + 3] = i * 2 + 2;
			l_Triangles[i * 6 + 4] = i * 2 + 1;
			l_Triangles[i * 6 + 5] = i * 2 + 3;
		}
		m_GeneratedMesh.vertices = l_Vertices;
		m_GeneratedMesh.triangles = l_Triangles;
		m_GeneratedMesh.normals = l_Normals;
		m_GeneratedMesh.uv = l_Uvs;
	}
}
