// Stands in for the Unity engine: two- and three-component vectors.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A two-component vector.
	/// </summary>
	public struct Vector2
	{
		/// <summary>
		/// The components.
		/// </summary>
		public float x, y;

		/// <summary>
		/// A vector of the two components.
		/// </summary>
		public Vector2(float a_X, float a_Y)
		{
			x = a_X;
			y = a_Y;
		}

		/// <summary>
		/// (0, 0).
		/// </summary>
		public static Vector2 zero { get { return new Vector2(0.0f, 0.0f); } }

		/// <summary>
		/// The length.
		/// </summary>
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }

		/// <summary>
		/// The sum.
		/// </summary>
		public static Vector2 operator +(Vector2 a_Left, Vector2 a_Right) { return new Vector2(a_Left.x + a_Right.x, a_Left.y + a_Right.y); }

		/// <summary>
		/// The difference.
		/// </summary>
		public static Vector2 operator -(Vector2 a_Left, Vector2 a_Right) { return new Vector2(a_Left.x - a_Right.x, a_Left.y - a_Right.y); }

		/// <summary>
		/// Scaled.
		/// </summary>
		public static Vector2 operator *(Vector2 a_Vector, float a_Factor) { return new Vector2(a_Vector.x * a_Factor, a_Vector.y * a_Factor); }

		/// <summary>
		/// Scaled.
		/// </summary>
		public static Vector2 operator *(float a_Factor, Vector2 a_Vector) { return a_Vector * a_Factor; }

		/// <summary>
		/// Divided.
		/// </summary>
		public static Vector2 operator /(Vector2 a_Vector, float a_Divisor) { return new Vector2(a_Vector.x / a_Divisor, a_Vector.y / a_Divisor); }

		/// <summary>
		/// Equality within a small tolerance.
		/// </summary>
		public static bool operator ==(Vector2 a_Left, Vector2 a_Right) { return (a_Left - a_Right).magnitude < 1e-5f; }

		/// <summary>
		/// Inequality.
		/// </summary>
		public static bool operator !=(Vector2 a_Left, Vector2 a_Right) { return !(a_Left == a_Right); }

		/// <summary>
		/// x and y of the vector.
		/// </summary>
		public static implicit operator Vector2(Vector3 a_Vector) { return new Vector2(a_Vector.x, a_Vector.y); }

		/// <summary>
		/// The vector with z 0.
		/// </summary>
		public static implicit operator Vector3(Vector2 a_Vector) { return new Vector3(a_Vector.x, a_Vector.y, 0.0f); }

		/// <summary>
		/// Component-wise equality.
		/// </summary>
		public override bool Equals(object a_Other) { return a_Other is Vector2 && this == (Vector2)a_Other; }

		/// <summary>
		/// A hash of the components.
		/// </summary>
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }

		/// <summary>
		/// "(x, y)" with one decimal.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	/// <summary>
	/// A three-component vector.
	/// </summary>
	public struct Vector3
	{
		/// <summary>
		/// The components.
		/// </summary>
		public float x, y, z;

		/// <summary>
		/// A vector of the three components.
		/// </summary>
		public Vector3(float a_X, float a_Y, float a_Z)
		{
			x = a_X;
			y = a_Y;
			z = a_Z;
		}

		/// <summary>
		/// (0, 0, 0).
		/// </summary>
		public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }

		/// <summary>
		/// (1, 1, 1).
		/// </summary>
		public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }

		/// <summary>
		/// (0, 1, 0).
		/// </summary>
		public static Vector3 up { get { return new Vector3(0.0f, 1.0f, 0.0f); } }

		/// <summary>
		/// (0, -1, 0).
		/// </summary>
		public static Vector3 down { get { return new Vector3(0.0f, -1.0f, 0.0f); } }

		/// <summary>
		/// (-1, 0, 0).
		/// </summary>
		public static Vector3 left { get { return new Vector3(-1.0f, 0.0f, 0.0f); } }

		/// <summary>
		/// (1, 0, 0).
		/// </summary>
		public static Vector3 right { get { return new Vector3(1.0f, 0.0f, 0.0f); } }

		/// <summary>
		/// (0, 0, 1).
		/// </summary>
		public static Vector3 forward { get { return new Vector3(0.0f, 0.0f, 1.0f); } }

		/// <summary>
		/// The component of that index (0 x, 1 y, 2 z).
		/// </summary>
		public float this[int a_Index]
		{
			get { return a_Index == 0 ? x : (a_Index == 1 ? y : z); }
			set
			{
				if (a_Index == 0) { x = value; }
				else if (a_Index == 1) { y = value; }
				else { z = value; }
			}
		}

		/// <summary>
		/// The length.
		/// </summary>
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

		/// <summary>
		/// The squared length.
		/// </summary>
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		/// <summary>
		/// The vector scaled to length 1, or zero when it is too short.
		/// </summary>
		public Vector3 normalized
		{
			get
			{
				float l_Magnitude = magnitude;
				return l_Magnitude > 1e-5f ? this / l_Magnitude : zero;
			}
		}

		/// <summary>
		/// Scales the vector to length 1.
		/// </summary>
		public void Normalize()
		{
			this = normalized;
		}

		/// <summary>
		/// The dot product.
		/// </summary>
		public static float Dot(Vector3 a_Left, Vector3 a_Right) { return a_Left.x * a_Right.x + a_Left.y * a_Right.y + a_Left.z * a_Right.z; }

		/// <summary>
		/// The cross product.
		/// </summary>
		public static Vector3 Cross(Vector3 a_Left, Vector3 a_Right)
		{
			return new Vector3(a_Left.y * a_Right.z - a_Left.z * a_Right.y, a_Left.z * a_Right.x - a_Left.x * a_Right.z, a_Left.x * a_Right.y - a_Left.y * a_Right.x);
		}

		/// <summary>
		/// The distance between the two points.
		/// </summary>
		public static float Distance(Vector3 a_Left, Vector3 a_Right) { return (a_Left - a_Right).magnitude; }

		/// <summary>
		/// The squared length.
		/// </summary>
		public static float SqrMagnitude(Vector3 a_Vector) { return a_Vector.sqrMagnitude; }

		/// <summary>
		/// The component-wise product.
		/// </summary>
		public static Vector3 Scale(Vector3 a_Left, Vector3 a_Right) { return new Vector3(a_Left.x * a_Right.x, a_Left.y * a_Right.y, a_Left.z * a_Right.z); }

		/// <summary>
		/// From a_From to a_To by a_Value, clamped to [0, 1].
		/// </summary>
		public static Vector3 Lerp(Vector3 a_From, Vector3 a_To, float a_Value)
		{
			a_Value = Mathf.Clamp01(a_Value);
			return a_From + (a_To - a_From) * a_Value;
		}

		/// <summary>
		/// The sum.
		/// </summary>
		public static Vector3 operator +(Vector3 a_Left, Vector3 a_Right) { return new Vector3(a_Left.x + a_Right.x, a_Left.y + a_Right.y, a_Left.z + a_Right.z); }

		/// <summary>
		/// The difference.
		/// </summary>
		public static Vector3 operator -(Vector3 a_Left, Vector3 a_Right) { return new Vector3(a_Left.x - a_Right.x, a_Left.y - a_Right.y, a_Left.z - a_Right.z); }

		/// <summary>
		/// The opposite.
		/// </summary>
		public static Vector3 operator -(Vector3 a_Vector) { return new Vector3(-a_Vector.x, -a_Vector.y, -a_Vector.z); }

		/// <summary>
		/// Scaled.
		/// </summary>
		public static Vector3 operator *(Vector3 a_Vector, float a_Factor) { return new Vector3(a_Vector.x * a_Factor, a_Vector.y * a_Factor, a_Vector.z * a_Factor); }

		/// <summary>
		/// Scaled.
		/// </summary>
		public static Vector3 operator *(float a_Factor, Vector3 a_Vector) { return a_Vector * a_Factor; }

		/// <summary>
		/// Divided.
		/// </summary>
		public static Vector3 operator /(Vector3 a_Vector, float a_Divisor) { return new Vector3(a_Vector.x / a_Divisor, a_Vector.y / a_Divisor, a_Vector.z / a_Divisor); }

		/// <summary>
		/// Equality within Unity's tolerance.
		/// </summary>
		public static bool operator ==(Vector3 a_Left, Vector3 a_Right) { return (a_Left - a_Right).sqrMagnitude < 9.99999944E-11f; }

		/// <summary>
		/// Inequality.
		/// </summary>
		public static bool operator !=(Vector3 a_Left, Vector3 a_Right) { return !(a_Left == a_Right); }

		/// <summary>
		/// Equality within Unity's tolerance.
		/// </summary>
		public override bool Equals(object a_Other) { return a_Other is Vector3 && this == (Vector3)a_Other; }

		/// <summary>
		/// A hash of the components.
		/// </summary>
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

		/// <summary>
		/// "(x, y, z)" with one decimal.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}
}
