// Stands in for the Unity engine: immediate-mode GUI. Nothing is drawn: each frame keeps a record of the controls
// OnGUI drew, for the host to read, and a click the host asked for is reported once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// One control OnGUI drew.
	/// </summary>
	public sealed class GUIRecord
	{
		/// <summary>
		/// Button, Toggle, Label, Box, Slider, Texture or ScrollView.
		/// </summary>
		public string kind;

		/// <summary>
		/// Its text (a Box or Texture: the image's name).
		/// </summary>
		public string text;

		/// <summary>
		/// The name SetNextControlName gave it, or null.
		/// </summary>
		public string controlName;

		/// <summary>
		/// A slider's value, a toggle's 1 or 0, a scroll view's y, a texture's alpha.
		/// </summary>
		public float value;

		/// <summary>
		/// Its rectangle, before the matrix.
		/// </summary>
		public Rect rect;

		/// <summary>
		/// GUI.matrix when it was drawn.
		/// </summary>
		public Matrix4x4 matrix;

		/// <summary>
		/// GUI.color when it was drawn.
		/// </summary>
		public Color color;

		/// <summary>
		/// Whether FocusControl named it.
		/// </summary>
		public bool isFocused;
	}

	/// <summary>
	/// How a texture fills its rectangle.
	/// </summary>
	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit,
	}

	/// <summary>
	/// A control's text or image.
	/// </summary>
	public class GUIContent
	{
		/// <summary>
		/// The text.
		/// </summary>
		public string text = "";

		/// <summary>
		/// Empty content.
		/// </summary>
		public GUIContent()
		{
		}

		/// <summary>
		/// Content of that text.
		/// </summary>
		public GUIContent(string a_Text)
		{
			text = a_Text;
		}
	}

	/// <summary>
	/// The look of a control, and the measure of its text.
	/// </summary>
	[Serializable]
	public class GUIStyle
	{
		/// <summary>
		/// Pixels a character takes in width, and a line in height.
		/// </summary>
		public const float c_CharacterWidth = 10.0f;
		public const float c_LineHeight = 20.0f;


		/// <summary>
		/// The size of the text on one line per line break.
		/// </summary>
		public Vector2 CalcSize(GUIContent a_Content)
		{
			string[] l_Lines = a_Content.text.Split('\n');
			int l_Longest = 0;
			foreach (string l_Line in l_Lines)
			{
				l_Longest = Math.Max(l_Longest, l_Line.Length);
			}
			return new Vector2(l_Longest * c_CharacterWidth, l_Lines.Length * c_LineHeight);
		}

		/// <summary>
		/// The height of the text wrapped at a_Width.
		/// </summary>
		public float CalcHeight(GUIContent a_Content, float a_Width)
		{
			int l_PerLine = Math.Max(1, (int)(a_Width / c_CharacterWidth));
			int l_Lines = 0;
			foreach (string l_Line in a_Content.text.Split('\n'))
			{
				l_Lines += Math.Max(1, (l_Line.Length + l_PerLine - 1) / l_PerLine);
			}
			return l_Lines * c_LineHeight;
		}
	}

	/// <summary>
	/// A set of styles.
	/// </summary>
	public class GUISkin : ScriptableObject
	{
	}

	/// <summary>
	/// The current GUI event.
	/// </summary>
	public class Event
	{
		private static Event s_Current = new Event();

		/// <summary>
		/// The event being processed.
		/// </summary>
		public static Event current
		{
			get { return s_Current; }
		}

		/// <summary>
		/// The mouse in GUI coordinates: origin at the top left, through the inverse of GUI.matrix.
		/// </summary>
		public Vector2 mousePosition
		{
			get
			{
				Vector3 l_Screen = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0.0f);
				return GUI.matrix.inverse.MultiplyPoint(l_Screen);
			}
		}
	}

	/// <summary>
	/// GUI helpers.
	/// </summary>
	public static class GUIUtility
	{
		/// <summary>
		/// Rotates the GUI matrix by a_Angle degrees about a screen point.
		/// </summary>
		public static void RotateAroundPivot(float a_Angle, Vector2 a_Pivot)
		{
			Vector3 l_Pivot = new Vector3(a_Pivot.x, a_Pivot.y, 0.0f);
			GUI.matrix = Matrix4x4.TRS(l_Pivot, Quaternion.Euler(0.0f, 0.0f, a_Angle), Vector3.one) * Matrix4x4.TRS(-l_Pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	/// <summary>
	/// The GUI controls with a rectangle given.
	/// </summary>
	public static class GUI
	{
		internal static List<GUIRecord> s_Record = new List<GUIRecord>();
		internal static List<GUIRecord> s_LastRecord = new List<GUIRecord>();
		internal static string s_PendingClick;
		private static string s_NextControlName;
		private static Matrix4x4 s_Matrix = Matrix4x4.identity;

		/// <summary>
		/// The matrix the controls are drawn through.
		/// </summary>
		public static Matrix4x4 matrix
		{
			get { return s_Matrix; }
			set { s_Matrix = value; }
		}

		/// <summary>
		/// The tint of what is drawn.
		/// </summary>
		public static Color color = Color.white;

		/// <summary>
		/// The drawing order of the current behaviour's GUI.
		/// </summary>
		public static int depth;

		/// <summary>
		/// The skin in use.
		/// </summary>
		public static GUISkin skin;

		/// <summary>
		/// Names the next control drawn.
		/// </summary>
		public static void SetNextControlName(string a_Name)
		{
			s_NextControlName = a_Name;
		}

		/// <summary>
		/// Marks the control of that name, drawn this frame, as focused.
		/// </summary>
		public static void FocusControl(string a_Name)
		{
			foreach (GUIRecord l_Record in s_Record)
			{
				l_Record.isFocused = l_Record.controlName == a_Name;
			}
		}

		/// <summary>
		/// A button: true once when the host clicks it.
		/// </summary>
		public static bool Button(Rect a_Rect, string a_Text, GUIStyle a_Style)
		{
			return IsClicked(Add("Button", a_Text, 0.0f, a_Rect));
		}

		/// <summary>
		/// A toggle: flips once when the host clicks it.
		/// </summary>
		public static bool Toggle(Rect a_Rect, bool a_Value, GUIContent a_Content, GUIStyle a_Style)
		{
			GUIRecord l_Record = Add("Toggle", a_Content.text, a_Value ? 1.0f : 0.0f, a_Rect);
			return IsClicked(l_Record) ? !a_Value : a_Value;
		}

		/// <summary>
		/// A label.
		/// </summary>
		public static void Label(Rect a_Rect, string a_Text, GUIStyle a_Style)
		{
			Add("Label", a_Text, 0.0f, a_Rect);
		}

		/// <summary>
		/// A box with an image.
		/// </summary>
		public static void Box(Rect a_Rect, Texture a_Image, GUIStyle a_Style)
		{
			Add("Box", a_Image == null ? "" : a_Image.name, 0.0f, a_Rect);
		}

		/// <summary>
		/// A texture.
		/// </summary>
		public static void DrawTexture(Rect a_Rect, Texture a_Image, ScaleMode a_ScaleMode, bool a_AlphaBlend)
		{
			Add("Texture", a_Image == null ? "" : a_Image.name, color.a, a_Rect);
		}

		/// <summary>
		/// A horizontal slider: returns the value it was given.
		/// </summary>
		public static float HorizontalSlider(Rect a_Rect, float a_Value, float a_LeftValue, float a_RightValue, GUIStyle a_Slider, GUIStyle a_Thumb)
		{
			Add("Slider", "", a_Value, a_Rect);
			return a_Value;
		}

		/// <summary>
		/// Starts a scroll view showing a_ViewRect from a_ScrollPosition.
		/// </summary>
		public static Vector2 BeginScrollView(Rect a_Position, Vector2 a_ScrollPosition, Rect a_ViewRect)
		{
			Add("ScrollView", "", a_ScrollPosition.y, a_Position);
			return a_ScrollPosition;
		}

		/// <summary>
		/// Ends the scroll view.
		/// </summary>
		public static void EndScrollView()
		{
		}

		internal static GUIRecord Add(string a_Kind, string a_Text, float a_Value, Rect a_Rect)
		{
			GUIRecord l_Record = new GUIRecord();
			l_Record.kind = a_Kind;
			l_Record.text = a_Text ?? "";
			l_Record.value = a_Value;
			l_Record.rect = a_Rect;
			l_Record.matrix = s_Matrix;
			l_Record.color = color;
			if (a_Kind == "Button" || a_Kind == "Toggle" || a_Kind == "Slider")
			{
				// Only controls that take focus take the name SetNextControlName gave.
				l_Record.controlName = s_NextControlName;
				s_NextControlName = null;
			}
			s_Record.Add(l_Record);
			return l_Record;
		}

		private static bool IsClicked(GUIRecord a_Record)
		{
			if (s_PendingClick != null && (s_PendingClick == a_Record.text || s_PendingClick == a_Record.controlName))
			{
				s_PendingClick = null;
				return true;
			}
			return false;
		}

		internal static void BeginFrame()
		{
			s_Record = new List<GUIRecord>();
		}

		internal static void EndFrame()
		{
			s_LastRecord = s_Record;
			s_Matrix = Matrix4x4.identity;
			s_PendingClick = null;
		}

		internal static void Reset()
		{
			s_Record = new List<GUIRecord>();
			s_LastRecord = s_Record;
			s_PendingClick = null;
			s_NextControlName = null;
			s_Matrix = Matrix4x4.identity;
			color = Color.white;
			depth = 0;
			skin = null;
		}
	}

	/// <summary>
	/// Options of a laid-out control.
	/// </summary>
	public sealed class GUILayoutOption
	{
	}

	/// <summary>
	/// The GUI controls laid out in areas, rows and columns (here all at the area's rectangle).
	/// </summary>
	public static class GUILayout
	{
		private static Rect s_Area;

		/// <summary>
		/// Starts an area.
		/// </summary>
		public static void BeginArea(Rect a_Rect)
		{
			s_Area = a_Rect;
		}

		/// <summary>
		/// Ends the area.
		/// </summary>
		public static void EndArea()
		{
		}

		/// <summary>
		/// Starts a row.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] a_Options) { }

		/// <summary>
		/// Ends the row.
		/// </summary>
		public static void EndHorizontal() { }

		/// <summary>
		/// Starts a column.
		/// </summary>
		public static void BeginVertical(params GUILayoutOption[] a_Options) { }

		/// <summary>
		/// Ends the column.
		/// </summary>
		public static void EndVertical() { }

		/// <summary>
		/// Space that fills what is left.
		/// </summary>
		public static void FlexibleSpace() { }

		/// <summary>
		/// A button: true once when the host clicks it.
		/// </summary>
		public static bool Button(string a_Text, params GUILayoutOption[] a_Options)
		{
			return GUI.Button(s_Area, a_Text, null);
		}

		/// <summary>
		/// A label.
		/// </summary>
		public static void Label(string a_Text, params GUILayoutOption[] a_Options)
		{
			GUI.Label(s_Area, a_Text, null);
		}
	}
}
