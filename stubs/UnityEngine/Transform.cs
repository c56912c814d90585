// Stands in for the Unity engine: Transform, position, rotation and scale in a hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Relative space for Rotate.
	/// </summary>
	public enum Space
	{
		World,
		Self,
	}

	/// <summary>
	/// The position, rotation and scale of a GameObject, and its place in the hierarchy.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		internal List<Transform> m_Children = new List<Transform>();
		private Transform m_Parent;

		/// <summary>
		/// Position relative to the parent.
		/// </summary>
		public Vector3 localPosition = Vector3.zero;

		/// <summary>
		/// Rotation relative to the parent.
		/// </summary>
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Scale relative to the parent.
		/// </summary>
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// The parent, or null; setting it keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 l_Position = position;
				Quaternion l_Rotation = rotation;
				SetParent(value);
				position = l_Position;
				rotation = l_Rotation;
			}
		}

		internal void SetParent(Transform a_Parent)
		{
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = a_Parent;
			if (a_Parent != null)
			{
				a_Parent.m_Children.Add(this);
			}
		}

		/// <summary>
		/// The top of the hierarchy.
		/// </summary>
		public Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		/// <summary>
		/// World position.
		/// </summary>
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		/// <summary>
		/// World rotation.
		/// </summary>
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>
		/// World rotation as Euler angles.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		/// <summary>
		/// Local rotation as Euler angles.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
		}

		/// <summary>
		/// The world scale, ignoring rotation.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		/// <summary>
		/// The local z axis in world space.
		/// </summary>
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// The local y axis in world space.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// The local x axis in world space.
		/// </summary>
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// The number of children.
		/// </summary>
		public int GetChildCount()
		{
			return m_Children.Count;
		}

		/// <summary>
		/// The child of that index.
		/// </summary>
		public Transform GetChild(int a_Index)
		{
			return m_Children[a_Index];
		}

		/// <summary>
		/// Goes over the children.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// A local point in world space.
		/// </summary>
		public Vector3 TransformPoint(Vector3 a_Point)
		{
			Vector3 l_Point = localPosition + localRotation * Vector3.Scale(localScale, a_Point);
			return m_Parent == null ? l_Point : m_Parent.TransformPoint(l_Point);
		}

		/// <summary>
		/// A world point in local space.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 a_Point)
		{
			Vector3 l_Point = m_Parent == null ? a_Point : m_Parent.InverseTransformPoint(a_Point);
			Vector3 l_Local = Quaternion.Inverse(localRotation) * (l_Point - localPosition);
			return new Vector3(l_Local.x / localScale.x, l_Local.y / localScale.y, l_Local.z / localScale.z);
		}

		/// <summary>
		/// A world direction in local space (rotation only).
		/// </summary>
		public Vector3 InverseTransformDirection(Vector3 a_Direction)
		{
			return Quaternion.Inverse(rotation) * a_Direction;
		}

		/// <summary>
		/// Rotates a_Angle degrees about a_Axis, given in world or in local space.
		/// </summary>
		public void Rotate(Vector3 a_Axis, float a_Angle, Space a_RelativeTo)
		{
			Quaternion l_Rotation = Quaternion.AngleAxis(a_Angle, a_Axis);
			rotation = a_RelativeTo == Space.World ? l_Rotation * rotation : rotation * l_Rotation;
		}
	}
}
