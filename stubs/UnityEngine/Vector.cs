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

		public static Vector2 operator +(Vector2 a_Left, Vector2 a_Right) { return new Vector2(a_Left.x + a_Right.x, a_Left.y + a_Right.y); }
		public static Vector2 operator -(Vector2 a_Left, Vector2 a_Right) { return new Vector2(a_Left.x - a_Right.x, a_Left.y - a_Right.y); }
		public static Vector2 operator *(Vector2 a_Vector, float a_Factor) { return new Vector2(a_Vector.x * a_Factor, a_Vector.y * a_Factor); }
		public static Vector2 operator *(float a_Factor, Vector2 a_Vector) { return a_Vector * a_Factor; }
		public static Vector2 operator /(Vector2 a_Vector, float a_Divisor) { return new Vector2(a_Vector.x / a_Divisor, a_Vector.y / a_Divisor); }
		public static bool operator ==(Vector2 a_Left, Vector2 a_Right) { return (a_Left - a_Right).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a_Left, Vector2 a_Right) { return !(a_Left == a_Right); }
		public static implicit operator Vector2(Vector3 a_Vector) { return new Vector2(a_Vector.x, a_Vector.y); }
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
		/// A vector with z 0.
		/// </summary>
		public Vector3(float a_X, float a_Y)
		{
			x = a_X;
			y = a_Y;
			z = 0.0f;
		}

		public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }
		public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }
		public static Vector3 up { get { return new Vector3(0.0f, 1.0f, 0.0f); } }
		public static Vector3 down { get { return new Vector3(0.0f, -1.0f, 0.0f); } }
		public static Vector3 left { get { return new Vector3(-1.0f, 0.0f, 0.0f); } }
		public static Vector3 right { get { return new Vector3(1.0f, 0.0f, 0.0f); } }
		public static Vector3 forward { get { return new Vector3(0.0f, 0.0f, 1.0f); } }
		public static Vector3 back { get { return new Vector3(0.0f, 0.0f, -1.0f); } }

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

		public static float Dot(Vector3 a_Left, Vector3 a_Right) { return a_Left.x * a_Right.x + a_Left.y * a_Right.y + a_Left.z * a_Right.z; }
		public static Vector3 Cross(Vector3 a_Left, Vector3 a_Right)
		{
			return new Vector3(a_Left.y * a_Right.z - a_Left.z * a_Right.y, a_Left.z * a_Right.x - a_Left.x * a_Right.z, a_Left.x * a_Right.y - a_Left.y * a_Right.x);
		}
		public static float Distance(Vector3 a_Left, Vector3 a_Right) { return (a_Left - a_Right).magnitude; }
		public static float SqrMagnitude(Vector3 a_Vector) { return a_Vector.sqrMagnitude; }
		public static float Magnitude(Vector3 a_Vector) { return a_Vector.magnitude; }
		public static Vector3 Normalize(Vector3 a_Vector) { return a_Vector.normalized; }
		public static Vector3 Scale(Vector3 a_Left, Vector3 a_Right) { return new Vector3(a_Left.x * a_Right.x, a_Left.y * a_Right.y, a_Left.z * a_Right.z); }
		public static Vector3 Project(Vector3 a_Vector, Vector3 a_Normal) { return a_Normal * (Dot(a_Vector, a_Normal) / Dot(a_Normal, a_Normal)); }
		public static float Angle(Vector3 a_From, Vector3 a_To)
		{
			return Mathf.Acos(Mathf.Clamp(Dot(a_From.normalized, a_To.normalized), -1.0f, 1.0f)) * Mathf.Rad2Deg;
		}
		public static Vector3 Lerp(Vector3 a_From, Vector3 a_To, float a_Value)
		{
			a_Value = Mathf.Clamp01(a_Value);
			return a_From + (a_To - a_From) * a_Value;
		}
		public static Vector3 Min(Vector3 a_Left, Vector3 a_Right) { return new Vector3(Mathf.Min(a_Left.x, a_Right.x), Mathf.Min(a_Left.y, a_Right.y), Mathf.Min(a_Left.z, a_Right.z)); }
		public static Vector3 Max(Vector3 a_Left, Vector3 a_Right) { return new Vector3(Mathf.Max(a_Left.x, a_Right.x), Mathf.Max(a_Left.y, a_Right.y), Mathf.Max(a_Left.z, a_Right.z)); }

		public static Vector3 operator +(Vector3 a_Left, Vector3 a_Right) { return new Vector3(a_Left.x + a_Right.x, a_Left.y + a_Right.y, a_Left.z + a_Right.z); }
		public static Vector3 operator -(Vector3 a_Left, Vector3 a_Right) { return new Vector3(a_Left.x - a_Right.x, a_Left.y - a_Right.y, a_Left.z - a_Right.z); }
		public static Vector3 operator -(Vector3 a_Vector) { return new Vector3(-a_Vector.x, -a_Vector.y, -a_Vector.z); }
		public static Vector3 operator *(Vector3 a_Vector, float a_Factor) { return new Vector3(a_Vector.x * a_Factor, a_Vector.y * a_Factor, a_Vector.z * a_Factor); }
		public static Vector3 operator *(float a_Factor, Vector3 a_Vector) { return a_Vector * a_Factor; }
		public static Vector3 operator /(Vector3 a_Vector, float a_Divisor) { return new Vector3(a_Vector.x / a_Divisor, a_Vector.y / a_Divisor, a_Vector.z / a_Divisor); }
		public static bool operator ==(Vector3 a_Left, Vector3 a_Right) { return (a_Left - a_Right).sqrMagnitude < 9.99999944E-11f; }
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
