// Stands in for the Unity engine: float maths, random numbers, colours and rectangles.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float maths.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180.0f;
		public const float Rad2Deg = 180.0f / PI;
		public const float Epsilon = float.Epsilon;

		public static float Abs(float a_Value) { return Math.Abs(a_Value); }
		public static int Abs(int a_Value) { return Math.Abs(a_Value); }
		public static float Sqrt(float a_Value) { return (float)Math.Sqrt(a_Value); }
		public static float Sin(float a_Value) { return (float)Math.Sin(a_Value); }
		public static float Cos(float a_Value) { return (float)Math.Cos(a_Value); }
		public static float Acos(float a_Value) { return (float)Math.Acos(a_Value); }
		public static float Atan2(float a_Y, float a_X) { return (float)Math.Atan2(a_Y, a_X); }
		public static float Pow(float a_Value, float a_Power) { return (float)Math.Pow(a_Value, a_Power); }
		public static float Sign(float a_Value) { return a_Value >= 0.0f ? 1.0f : -1.0f; }
		public static float Min(float a_Left, float a_Right) { return a_Left < a_Right ? a_Left : a_Right; }
		public static int Min(int a_Left, int a_Right) { return a_Left < a_Right ? a_Left : a_Right; }
		public static float Max(float a_Left, float a_Right) { return a_Left > a_Right ? a_Left : a_Right; }
		public static int Max(int a_Left, int a_Right) { return a_Left > a_Right ? a_Left : a_Right; }
		public static float Max(params float[] a_Values)
		{
			float l_Max = a_Values[0];
			foreach (float l_Value in a_Values)
			{
				l_Max = Max(l_Max, l_Value);
			}
			return l_Max;
		}
		public static float Clamp(float a_Value, float a_Min, float a_Max) { return a_Value < a_Min ? a_Min : (a_Value > a_Max ? a_Max : a_Value); }
		public static int Clamp(int a_Value, int a_Min, int a_Max) { return a_Value < a_Min ? a_Min : (a_Value > a_Max ? a_Max : a_Value); }
		public static float Clamp01(float a_Value) { return Clamp(a_Value, 0.0f, 1.0f); }
		public static float Lerp(float a_From, float a_To, float a_Value) { return a_From + (a_To - a_From) * Clamp01(a_Value); }
		public static float Repeat(float a_Value, float a_Length) { return a_Value - (float)Math.Floor(a_Value / a_Length) * a_Length; }
		public static int RoundToInt(float a_Value) { return (int)Math.Round(a_Value, MidpointRounding.ToEven); }
		public static int FloorToInt(float a_Value) { return (int)Math.Floor(a_Value); }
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

		public static Color white { get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); } }
		public static Color black { get { return new Color(0.0f, 0.0f, 0.0f, 1.0f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1.0f); } }
		public static Color clear { get { return new Color(0.0f, 0.0f, 0.0f, 0.0f); } }

		/// <summary>
		/// Interpolates the components.
		/// </summary>
		public static Color Lerp(Color a_From, Color a_To, float a_Value)
		{
			float l_Value = Mathf.Clamp01(a_Value);
			return new Color(a_From.r + (a_To.r - a_From.r) * l_Value, a_From.g + (a_To.g - a_From.g) * l_Value, a_From.b + (a_To.b - a_From.b) * l_Value, a_From.a + (a_To.a - a_From.a) * l_Value);
		}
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

		public float xMin { get { return x; } set { width += x - value; x = value; } }
		public float yMin { get { return y; } set { height += y - value; y = value; } }
		public float xMax { get { return x + width; } set { width = value - x; } }
		public float yMax { get { return y + height; } set { height = value - y; } }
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

		public static implicit operator int(LayerMask a_Mask) { return a_Mask.value; }
		public static implicit operator LayerMask(int a_Value) { LayerMask l_Mask; l_Mask.value = a_Value; return l_Mask; }
	}
}
