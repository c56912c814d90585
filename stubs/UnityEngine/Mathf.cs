// Stands in for the Unity engine: float maths, random numbers, colours and rectangles.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float maths.
	/// </summary>
	public static class Mathf
	{
		/// <summary>
		/// π.
		/// </summary>
		public const float PI = (float)Math.PI;

		/// <summary>
		/// Positive infinity.
		/// </summary>
		public const float Infinity = float.PositiveInfinity;

		/// <summary>
		/// Degrees to radians.
		/// </summary>
		public const float Deg2Rad = PI / 180.0f;

		/// <summary>
		/// Radians to degrees.
		/// </summary>
		public const float Rad2Deg = 180.0f / PI;

		/// <summary>
		/// The absolute value.
		/// </summary>
		public static float Abs(float a_Value) { return Math.Abs(a_Value); }

		/// <summary>
		/// The absolute value.
		/// </summary>
		public static int Abs(int a_Value) { return Math.Abs(a_Value); }

		/// <summary>
		/// The square root.
		/// </summary>
		public static float Sqrt(float a_Value) { return (float)Math.Sqrt(a_Value); }

		/// <summary>
		/// The sine of radians.
		/// </summary>
		public static float Sin(float a_Value) { return (float)Math.Sin(a_Value); }

		/// <summary>
		/// The cosine of radians.
		/// </summary>
		public static float Cos(float a_Value) { return (float)Math.Cos(a_Value); }

		/// <summary>
		/// The arc cosine in radians.
		/// </summary>
		public static float Acos(float a_Value) { return (float)Math.Acos(a_Value); }

		/// <summary>
		/// The angle in radians of (x, y).
		/// </summary>
		public static float Atan2(float a_Y, float a_X) { return (float)Math.Atan2(a_Y, a_X); }

		/// <summary>
		/// The smaller.
		/// </summary>
		public static float Min(float a_Left, float a_Right) { return a_Left < a_Right ? a_Left : a_Right; }

		/// <summary>
		/// The smaller.
		/// </summary>
		public static int Min(int a_Left, int a_Right) { return a_Left < a_Right ? a_Left : a_Right; }

		/// <summary>
		/// The larger.
		/// </summary>
		public static float Max(float a_Left, float a_Right) { return a_Left > a_Right ? a_Left : a_Right; }

		/// <summary>
		/// The larger.
		/// </summary>
		public static int Max(int a_Left, int a_Right) { return a_Left > a_Right ? a_Left : a_Right; }

		/// <summary>
		/// The largest.
		/// </summary>
		public static float Max(params float[] a_Values)
		{
			float l_Max = a_Values[0];
			foreach (float l_Value in a_Values)
			{
				l_Max = Max(l_Max, l_Value);
			}
			return l_Max;
		}

		/// <summary>
		/// The value within [a_Min, a_Max].
		/// </summary>
		public static float Clamp(float a_Value, float a_Min, float a_Max) { return a_Value < a_Min ? a_Min : (a_Value > a_Max ? a_Max : a_Value); }

		/// <summary>
		/// The value within [a_Min, a_Max].
		/// </summary>
		public static int Clamp(int a_Value, int a_Min, int a_Max) { return a_Value < a_Min ? a_Min : (a_Value > a_Max ? a_Max : a_Value); }

		/// <summary>
		/// The value within [0, 1].
		/// </summary>
		public static float Clamp01(float a_Value) { return Clamp(a_Value, 0.0f, 1.0f); }

		/// <summary>
		/// The value wrapped into [0, a_Length).
		/// </summary>
		public static float Repeat(float a_Value, float a_Length) { return a_Value - (float)Math.Floor(a_Value / a_Length) * a_Length; }

		/// <summary>
		/// The nearest int, halves to even.
		/// </summary>
		public static int RoundToInt(float a_Value) { return (int)Math.Round(a_Value, MidpointRounding.ToEven); }

		/// <summary>
		/// Whether the two are equal within a small relative tolerance.
		/// </summary>
		public static bool Approximately(float a_Left, float a_Right)
		{
			return Abs(a_Right - a_Left) < Max(1e-6f * Max(Abs(a_Left), Abs(a_Right)), 1.1754944E-38f * 8.0f);
		}
	}

	/// <summary>
	/// Random numbers, from a fixed seed so that runs repeat.
	/// </summary>
	public static class Random
	{
		internal static System.Random s_Random = new System.Random(0);

		/// <summary>
		/// An int in [a_Min, a_Max).
		/// </summary>
		public static int Range(int a_Min, int a_Max) { return a_Max > a_Min ? s_Random.Next(a_Min, a_Max) : a_Min; }

		/// <summary>
		/// A float in [a_Min, a_Max].
		/// </summary>
		public static float Range(float a_Min, float a_Max) { return a_Min + (float)s_Random.NextDouble() * (a_Max - a_Min); }
	}

	/// <summary>
	/// An RGBA colour.
	/// </summary>
	public struct Color
	{
		/// <summary>
		/// The components, 0 to 1.
		/// </summary>
		public float r, g, b, a;

		/// <summary>
		/// A colour of the four components.
		/// </summary>
		public Color(float a_R, float a_G, float a_B, float a_A)
		{
			r = a_R;
			g = a_G;
			b = a_B;
			a = a_A;
		}

		/// <summary>
		/// An opaque colour.
		/// </summary>
		public Color(float a_R, float a_G, float a_B) : this(a_R, a_G, a_B, 1.0f)
		{
		}

		/// <summary>
		/// Opaque white.
		/// </summary>
		public static Color white { get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); } }

		/// <summary>
		/// Opaque grey.
		/// </summary>
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1.0f); } }

		/// <summary>
		/// Fully transparent.
		/// </summary>
		public static Color clear { get { return new Color(0.0f, 0.0f, 0.0f, 0.0f); } }

	}

	/// <summary>
	/// A rectangle: position and size.
	/// </summary>
	public struct Rect
	{
		/// <summary>
		/// The position and size.
		/// </summary>
		public float x, y, width, height;

		/// <summary>
		/// A rectangle at (x, y) of that size.
		/// </summary>
		public Rect(float a_X, float a_Y, float a_Width, float a_Height)
		{
			x = a_X;
			y = a_Y;
			width = a_Width;
			height = a_Height;
		}

		/// <summary>
		/// The left edge; setting it keeps the right edge.
		/// </summary>
		public float xMin { get { return x; } set { width += x - value; x = value; } }

		/// <summary>
		/// The top edge; setting it keeps the bottom edge.
		/// </summary>
		public float yMin { get { return y; } set { height += y - value; y = value; } }

		/// <summary>
		/// The right edge.
		/// </summary>
		public float xMax { get { return x + width; } set { width = value - x; } }

		/// <summary>
		/// The bottom edge.
		/// </summary>
		public float yMax { get { return y + height; } set { height = value - y; } }

		/// <summary>
		/// The centre.
		/// </summary>
		public Vector2 center { get { return new Vector2(x + 0.5f * width, y + 0.5f * height); } }

		/// <summary>
		/// Whether the point lies inside.
		/// </summary>
		public bool Contains(Vector2 a_Point)
		{
			return a_Point.x >= xMin && a_Point.x < xMax && a_Point.y >= yMin && a_Point.y < yMax;
		}

		/// <summary>
		/// Whether the point lies inside (z ignored).
		/// </summary>
		public bool Contains(Vector3 a_Point)
		{
			return Contains(new Vector2(a_Point.x, a_Point.y));
		}

		/// <summary>
		/// "(x:…, y:…, width:…, height:…)".
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	/// <summary>
	/// A set of layers as bits.
	/// </summary>
	public struct LayerMask
	{
		/// <summary>
		/// The bits.
		/// </summary>
		public int value;

		/// <summary>
		/// The bits.
		/// </summary>
		public static implicit operator int(LayerMask a_Mask) { return a_Mask.value; }

		/// <summary>
		/// A mask of those bits.
		/// </summary>
		public static implicit operator LayerMask(int a_Value) { LayerMask l_Mask; l_Mask.value = a_Value; return l_Mask; }
	}
}
