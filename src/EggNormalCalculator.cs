using UnityEngine;
using System.Collections.Generic;

public class EggNormalCalculator : MonoBehaviour
{
	/// <summary>
	/// Vertices at about radius from origin get their normals pointed straight outward from
	/// origin.
	/// </summary>
	public Vector3 origin;
	protected SkinnedMeshRenderer m_MeshRenderer;
	public float radius = 1.0f;
	public float epsilon = 0.05f;
	
	protected void Start()
	{
		m_MeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		// The shared mesh is changed, so every renderer using this mesh gets the new normals.
		Mesh l_Mesh = m_MeshRenderer.sharedMesh;
		Vector3[] l_Vertices = l_Mesh.vertices;
		int[] l_Triangles = l_Mesh.triangles;
		Vector3[] l_Normals = l_Mesh.normals;
		
		float l_Radius2 = radius * radius;
		List<int> l_Indices = new List<int>();
		
		// Chechk if vertex matches
		for (int i=0; i<l_Vertices.Length; i++)
		{
			Vector3 l_Coord = l_Vertices[i] - origin;
			// Squared lengths are compared, so epsilon is a tolerance on r²: radius 1 with epsilon
			// 0.05 accepts lengths of about 0.975 to 1.025.
			if (Approximatly(l_Radius2, l_Coord.sqrMagnitude, epsilon))
				l_Indices.Add(i);
		}
		
		// Check if triangles are inside too
		for (int i=0; i<l_Triangles.Length; i+=3)
		{
			int l_VertexIndex1 = l_Triangles[i];
			int l_VertexIndex2 = l_Triangles[i + 1];
			int l_VertexIndex3 = l_Triangles[i + 2];
			
			bool l_ShouldRemove = false;
			
			// Any triangle with a vertex outside the match removes all its vertices, so only
			// triangles fully on the sphere are smoothed.
			if (l_Indices.Contains(l_VertexIndex1) == false || 
			    l_Indices.Contains(l_VertexIndex2) == false ||
			    l_Indices.Contains(l_VertexIndex3) == false)
			{
				// If one is missing. Makes sure everything is removed, if not they wont blend
				l_ShouldRemove = true;
			}
			
			if (l_ShouldRemove == true)
			{
				if (l_Indices.Contains(l_VertexIndex1) == true)
					l_Indices.Remove(l_VertexIndex1);
				if (l_Indices.Contains(l_VertexIndex2) == true)
					l_Indices.Remove(l_VertexIndex2);
				if (l_Indices.Contains(l_VertexIndex3) == true)
					l_Indices.Remove(l_VertexIndex3);
			}
		}
		
		foreach (int l_Index in l_Indices)
		{
			Vector3 l_Vertex = l_Vertices[l_Index];
			l_Normals[l_Index] = (l_Vertex - origin).normalized;
		}
		
		l_Mesh.normals = l_Normals;
	}
	
	protected bool Approximatly(float a_Value1, float a_Value2, float a_Epsilon)
	{
		return Mathf.Abs(a_Value1 - a_Value2) <= a_Epsilon;
	}
}
