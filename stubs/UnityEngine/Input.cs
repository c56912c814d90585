// Stands in for the Unity engine: the keys, buttons and mouse the host says are held.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The player's input of this frame.
	/// </summary>
	public static class Input
	{
		internal static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_HeldLastFrame = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		internal static Vector3 s_MousePosition;

		/// <summary>
		/// The mouse in screen pixels, origin at the bottom left.
		/// </summary>
		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		/// <summary>
		/// Whether the key is held.
		/// </summary>
		public static bool GetKey(KeyCode a_Key)
		{
			return s_Held.Contains(a_Key);
		}

		/// <summary>
		/// Whether the key, by Unity's name ("up", "return", "left shift"), is held.
		/// </summary>
		public static bool GetKey(string a_Name)
		{
			return GetKey(ParseKey(a_Name));
		}

		/// <summary>
		/// Whether the key was pressed this frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode a_Key)
		{
			return s_Down.Contains(a_Key);
		}

		/// <summary>
		/// Whether the key, by Unity's name, was pressed this frame.
		/// </summary>
		public static bool GetKeyDown(string a_Name)
		{
			return GetKeyDown(ParseKey(a_Name));
		}

		/// <summary>
		/// Whether a key of the virtual button (Fire1, Jump, Up, Down, Left, Right) is held.
		/// </summary>
		public static bool GetButton(string a_ButtonName)
		{
			return Array.Exists(ButtonKeys(a_ButtonName), GetKey);
		}

		/// <summary>
		/// Whether a key of the virtual button was pressed this frame.
		/// </summary>
		public static bool GetButtonDown(string a_ButtonName)
		{
			return Array.Exists(ButtonKeys(a_ButtonName), GetKeyDown);
		}

		/// <summary>
		/// Horizontal: -1, 0 or 1 from the left and right arrows; Vertical likewise from down and up.
		/// </summary>
		public static float GetAxis(string a_AxisName)
		{
			bool l_Vertical = a_AxisName == "Vertical";
			float l_Value = 0.0f;
			if (GetKey(l_Vertical ? KeyCode.UpArrow : KeyCode.RightArrow))
			{
				l_Value += 1.0f;
			}
			if (GetKey(l_Vertical ? KeyCode.DownArrow : KeyCode.LeftArrow))
			{
				l_Value -= 1.0f;
			}
			return l_Value;
		}

		private static KeyCode[] ButtonKeys(string a_ButtonName)
		{
			switch (a_ButtonName)
			{
				case "Fire1": return new KeyCode[] { KeyCode.Mouse0, KeyCode.LeftControl };
				case "Jump": return new KeyCode[] { KeyCode.Space };
				case "Up": return new KeyCode[] { KeyCode.UpArrow };
				case "Down": return new KeyCode[] { KeyCode.DownArrow };
				case "Left": return new KeyCode[] { KeyCode.LeftArrow };
				case "Right": return new KeyCode[] { KeyCode.RightArrow };
			}
			throw new ArgumentException("Input Button " + a_ButtonName + " is not setup.");
		}

		/// <summary>
		/// The KeyCode of one of Unity's key names.
		/// </summary>
		internal static KeyCode ParseKey(string a_Name)
		{
			switch (a_Name)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.KeypadEnter;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
			}
			return (KeyCode)Enum.Parse(typeof(KeyCode), a_Name.Replace(" ", ""), true);
		}

		internal static void BeginFrame()
		{
			s_Down = new HashSet<KeyCode>(s_Held);
			s_Down.ExceptWith(s_HeldLastFrame);
			s_HeldLastFrame = new HashSet<KeyCode>(s_Held);
		}
	}

	/// <summary>
	/// The keys of the keyboard and the mouse buttons.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, KeypadEnter,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2,
	}
}
