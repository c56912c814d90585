// Stands in for the Unity engine: rotations as unit quaternions.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A rotation.
	/// </summary>
	public struct Quaternion
	{
		/// <summary>
		/// The components.
		/// </summary>
		public float x, y, z, w;

		/// <summary>
		/// A quaternion of the four components.
		/// </summary>
		public Quaternion(float a_X, float a_Y, float a_Z, float a_W)
		{
			x = a_X;
			y = a_Y;
			z = a_Z;
			w = a_W;
		}

		/// <summary>
		/// No rotation.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(0.0f, 0.0f, 0.0f, 1.0f); } }

		/// <summary>
		/// The rotation of a_Angle degrees about a_Axis.
		/// </summary>
		public static Quaternion AngleAxis(float a_Angle, Vector3 a_Axis)
		{
			Vector3 l_Axis = a_Axis.normalized;
			float l_Half = a_Angle * Mathf.Deg2Rad * 0.5f;
			float l_Sin = Mathf.Sin(l_Half);
			return new Quaternion(l_Axis.x * l_Sin, l_Axis.y * l_Sin, l_Axis.z * l_Sin, Mathf.Cos(l_Half));
		}

		/// <summary>
		/// z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler(float a_X, float a_Y, float a_Z)
		{
			return AngleAxis(a_Y, Vector3.up) * AngleAxis(a_X, Vector3.right) * AngleAxis(a_Z, Vector3.forward);
		}

		/// <summary>
		/// Euler(x, y, z) of the vector.
		/// </summary>
		public static Quaternion Euler(Vector3 a_Angles)
		{
			return Euler(a_Angles.x, a_Angles.y, a_Angles.z);
		}

		/// <summary>
		/// The Euler angles in degrees, each in [0, 360).
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				float l_M12 = 2.0f * (y * z - w * x);
				float l_X = (float)Math.Asin(Mathf.Clamp(-l_M12, -1.0f, 1.0f));
				float l_Y, l_Z;
				if (Mathf.Abs(l_M12) < 0.99999f)
				{
					l_Y = Mathf.Atan2(2.0f * (x * z + w * y), 1.0f - 2.0f * (x * x + y * y));
					l_Z = Mathf.Atan2(2.0f * (x * y + w * z), 1.0f - 2.0f * (x * x + z * z));
				}
				else
				{
					l_Y = Mathf.Atan2(-2.0f * (x * z - w * y), 1.0f - 2.0f * (y * y + z * z));
					l_Z = 0.0f;
				}
				return new Vector3(Mathf.Repeat(l_X * Mathf.Rad2Deg, 360.0f), Mathf.Repeat(l_Y * Mathf.Rad2Deg, 360.0f), Mathf.Repeat(l_Z * Mathf.Rad2Deg, 360.0f));
			}
		}

		/// <summary>
		/// The dot product of the two.
		/// </summary>
		public static float Dot(Quaternion a_Left, Quaternion a_Right)
		{
			return a_Left.x * a_Right.x + a_Left.y * a_Right.y + a_Left.z * a_Right.z + a_Left.w * a_Right.w;
		}

		/// <summary>
		/// The angle in degrees between the two rotations.
		/// </summary>
		public static float Angle(Quaternion a_Left, Quaternion a_Right)
		{
			float l_Dot = Mathf.Min(Mathf.Abs(Dot(a_Left, a_Right)), 1.0f);
			return l_Dot > 0.999999f ? 0.0f : Mathf.Acos(l_Dot) * 2.0f * Mathf.Rad2Deg;
		}

		/// <summary>
		/// The inverse rotation.
		/// </summary>
		public static Quaternion Inverse(Quaternion a_Rotation)
		{
			return new Quaternion(-a_Rotation.x, -a_Rotation.y, -a_Rotation.z, a_Rotation.w);
		}

		/// <summary>
		/// Interpolates from a_From to a_To (a_Value clamped to [0, 1]) and normalizes.
		/// </summary>
		public static Quaternion Lerp(Quaternion a_From, Quaternion a_To, float a_Value)
		{
			float l_Value = Mathf.Clamp01(a_Value);
			float l_Sign = Dot(a_From, a_To) < 0.0f ? -1.0f : 1.0f;
			Quaternion l_Result = new Quaternion(
				a_From.x + (l_Sign * a_To.x - a_From.x) * l_Value,
				a_From.y + (l_Sign * a_To.y - a_From.y) * l_Value,
				a_From.z + (l_Sign * a_To.z - a_From.z) * l_Value,
				a_From.w + (l_Sign * a_To.w - a_From.w) * l_Value);
			float l_Length = Mathf.Sqrt(Dot(l_Result, l_Result));
			return new Quaternion(l_Result.x / l_Length, l_Result.y / l_Length, l_Result.z / l_Length, l_Result.w / l_Length);
		}

		/// <summary>
		/// a_Right, then a_Left.
		/// </summary>
		public static Quaternion operator *(Quaternion a_Left, Quaternion a_Right)
		{
			return new Quaternion(
				a_Left.w * a_Right.x + a_Left.x * a_Right.w + a_Left.y * a_Right.z - a_Left.z * a_Right.y,
				a_Left.w * a_Right.y + a_Left.y * a_Right.w + a_Left.z * a_Right.x - a_Left.x * a_Right.z,
				a_Left.w * a_Right.z + a_Left.z * a_Right.w + a_Left.x * a_Right.y - a_Left.y * a_Right.x,
				a_Left.w * a_Right.w - a_Left.x * a_Right.x - a_Left.y * a_Right.y - a_Left.z * a_Right.z);
		}

		/// <summary>
		/// The vector rotated.
		/// </summary>
		public static Vector3 operator *(Quaternion a_Rotation, Vector3 a_Vector)
		{
			Vector3 l_Axis = new Vector3(a_Rotation.x, a_Rotation.y, a_Rotation.z);
			Vector3 l_T = 2.0f * Vector3.Cross(l_Axis, a_Vector);
			return a_Vector + a_Rotation.w * l_T + Vector3.Cross(l_Axis, l_T);
		}

		/// <summary>
		/// Whether the two are the same rotation.
		/// </summary>
		public static bool operator ==(Quaternion a_Left, Quaternion a_Right) { return Dot(a_Left, a_Right) > 0.999999f; }

		/// <summary>
		/// Whether the two differ.
		/// </summary>
		public static bool operator !=(Quaternion a_Left, Quaternion a_Right) { return !(a_Left == a_Right); }

		/// <summary>
		/// Equality of the rotations.
		/// </summary>
		public override bool Equals(object a_Other) { return a_Other is Quaternion && this == (Quaternion)a_Other; }

		/// <summary>
		/// A hash of the components.
		/// </summary>
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
	}
}
