// Stands in for the Unity engine: the player application, the log, the saved prefs and the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The running player.
	/// </summary>
	public static class Application
	{
		internal static int s_LoadedLevel;

		/// <summary>
		/// The index of the scene last loaded.
		/// </summary>
		public static int loadedLevel
		{
			get { return s_LoadedLevel; }
		}

		/// <summary>
		/// False: this stands in for a player, not the editor.
		/// </summary>
		public static bool isEditor
		{
			get { return false; }
		}

		/// <summary>
		/// At the end of the frame, destroys what DontDestroyOnLoad does not keep and builds the scene of that index.
		/// </summary>
		public static void LoadLevel(int a_Index)
		{
			Host.s_PendingLevel = a_Index;
		}

		/// <summary>
		/// Asks the web page to evaluate the script: written to the log, not evaluated.
		/// </summary>
		public static void ExternalEval(string a_Script)
		{
			Host.log.Add("ExternalEval: " + a_Script);
		}

		/// <summary>
		/// Calls a function of the web page: written to the log, not called.
		/// </summary>
		public static void ExternalCall(string a_FunctionName, params object[] a_Arguments)
		{
			Host.log.Add("ExternalCall: " + a_FunctionName + "(" + string.Join(", ", a_Arguments) + ")");
		}
	}

	/// <summary>
	/// Writes to the log.
	/// </summary>
	public static class Debug
	{
		/// <summary>
		/// Writes a line to the log.
		/// </summary>
		public static void Log(object a_Message)
		{
			Host.log.Add(a_Message + "");
		}

		/// <summary>
		/// Writes an error to the log.
		/// </summary>
		public static void LogError(object a_Message)
		{
			Host.log.Add("Error: " + a_Message);
		}
	}

	/// <summary>
	/// Saved values, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values = new Dictionary<string, object>();

		/// <summary>
		/// The int stored under the key, or a_DefaultValue.
		/// </summary>
		public static int GetInt(string a_Key, int a_DefaultValue = 0)
		{
			object l_Value;
			return s_Values.TryGetValue(a_Key, out l_Value) && l_Value is int ? (int)l_Value : a_DefaultValue;
		}

		/// <summary>
		/// Stores an int under the key.
		/// </summary>
		public static void SetInt(string a_Key, int a_Value)
		{
			s_Values[a_Key] = a_Value;
		}

		/// <summary>
		/// The float stored under the key, or a_DefaultValue.
		/// </summary>
		public static float GetFloat(string a_Key, float a_DefaultValue = 0.0f)
		{
			object l_Value;
			return s_Values.TryGetValue(a_Key, out l_Value) && l_Value is float ? (float)l_Value : a_DefaultValue;
		}

		/// <summary>
		/// Stores a float under the key.
		/// </summary>
		public static void SetFloat(string a_Key, float a_Value)
		{
			s_Values[a_Key] = a_Value;
		}

		/// <summary>
		/// Removes every stored value.
		/// </summary>
		public static void DeleteAll()
		{
			s_Values.Clear();
		}
	}

	/// <summary>
	/// The screen's size in pixels.
	/// </summary>
	public static class Screen
	{
		private static int s_Width = 800;
		private static int s_Height = 600;

		/// <summary>
		/// Width in pixels.
		/// </summary>
		public static int width
		{
			get { return s_Width; }
		}

		/// <summary>
		/// Height in pixels.
		/// </summary>
		public static int height
		{
			get { return s_Height; }
		}

		/// <summary>
		/// Sets the screen's size.
		/// </summary>
		public static void SetResolution(int a_Width, int a_Height, bool a_FullScreen)
		{
			s_Width = a_Width;
			s_Height = a_Height;
		}
	}
}
