// The start: loads scene 0 (or the scene the first argument names), then runs one frame per input line and prints
// what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the game from standard input.
/// </summary>
public static class Program
{
	/// <summary>
	/// Starts scene 0, then the scene of the first argument, if any; then one input line a frame.
	/// </summary>
	public static void Main(string[] a_Arguments)
	{
		Driver l_Driver = Driver.Start(a_Arguments.Length > 0 ? int.Parse(a_Arguments[0]) : 0);
		Console.Write(l_Driver.Changes());
		string l_Line;
		while ((l_Line = Console.ReadLine()) != null)
		{
			l_Driver.Run(l_Line);
			Console.Write(l_Driver.Changes());
		}
	}
}

/// <summary>
/// Turns input lines into frames and tells what the game showed since the last call.
/// </summary>
public class Driver
{
	private int m_LogCount;
	private int m_SoundCount;
	private int m_LoadCount;
	private string m_Gui = "";
	private Dictionary<TextMesh, string> m_Texts = new Dictionary<TextMesh, string>();

	/// <summary>
	/// Registers the scenes and loads scene 0, then a_Scene when it is another.
	/// </summary>
	public static Driver Start(int a_Scene)
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Step();
		if (a_Scene != 0)
		{
			Application.LoadLevel(a_Scene);
			Host.Step();
		}
		return new Driver();
	}

	/// <summary>
	/// The player's egg (the enabled LevelEgg or MapEgg), or null.
	/// </summary>
	public static GameObject PlayerEgg()
	{
		foreach (LevelEgg l_Egg in UnityEngine.Object.FindObjectsOfType(typeof(LevelEgg)))
		{
			if (l_Egg.enabled)
			{
				return l_Egg.gameObject;
			}
		}
		MapEgg l_MapEgg = (MapEgg)UnityEngine.Object.FindObjectOfType(typeof(MapEgg));
		return l_MapEgg == null ? null : l_MapEgg.gameObject;
	}

	/// <summary>
	/// The live object of that name, or null.
	/// </summary>
	public static GameObject Find(string a_Name)
	{
		foreach (Transform l_Transform in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			if (l_Transform.name == a_Name)
			{
				return l_Transform.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Runs one frame with the line's keys held, clicks, touches and mouse moves; wait:N adds N empty frames.
	/// </summary>
	public void Run(string a_Line)
	{
		List<string> l_Keys = new List<string>();
		int l_Wait = 0;
		foreach (string l_Word in a_Line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int l_Colon = l_Word.IndexOf(':');
			string l_Command = l_Colon < 0 ? "" : l_Word.Substring(0, l_Colon);
			string l_Argument = l_Word.Substring(l_Colon + 1).Replace('_', ' ');
			switch (l_Command)
			{
				case "click":
					Host.Click(l_Argument);
					break;
				case "touch":
				case "leave":
					GameObject l_Target = Find(l_Argument);
					GameObject l_Egg = PlayerEgg();
					if (l_Target != null && l_Egg != null)
					{
						l_Target.SendMessage(l_Command == "touch" ? "OnTriggerEnter" : "OnTriggerExit", l_Egg.GetComponent<Collider>());
					}
					break;
				case "mouse":
					string[] l_Coordinates = l_Argument.Split(',');
					Host.SetMousePosition(new Vector3(float.Parse(l_Coordinates[0], CultureInfo.InvariantCulture), float.Parse(l_Coordinates[1], CultureInfo.InvariantCulture), 0));
					break;
				case "wait":
					l_Wait = int.Parse(l_Argument);
					break;
				default:
					l_Keys.Add(l_Argument);
					break;
			}
		}
		Host.SetKeys(l_Keys.ToArray());
		Host.Step();
		Host.SetKeys();
		Host.Step(l_Wait);
	}

	/// <summary>
	/// What the game showed since the last call: scene loads, log lines, sounds, the GUI when it changed and the
	/// texts that changed.
	/// </summary>
	public string Changes()
	{
		StringBuilder l_Output = new StringBuilder();
		if (Host.loadCount != m_LoadCount)
		{
			m_LoadCount = Host.loadCount;
			l_Output.AppendLine("scene " + Application.loadedLevel + " loaded");
		}
		for (; m_LogCount < Host.log.Count; ++m_LogCount)
		{
			l_Output.AppendLine("log: " + Host.log[m_LogCount]);
		}
		for (; m_SoundCount < Host.sounds.Count; ++m_SoundCount)
		{
			PlayedSound l_Sound = Host.sounds[m_SoundCount];
			l_Output.AppendLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} (volume {1:0.00}, pitch {2:0.00}{3})", l_Sound.clip == null ? "none" : l_Sound.clip.name, l_Sound.volume, l_Sound.pitch, l_Sound.loop ? ", loop" : ""));
		}
		StringBuilder l_Gui = new StringBuilder();
		foreach (GUIRecord l_Record in Host.gui)
		{
			l_Gui.AppendLine(Describe(l_Record));
		}
		if (l_Gui.ToString() != m_Gui)
		{
			m_Gui = l_Gui.ToString();
			l_Output.Append(m_Gui.Length == 0 ? "gui: (nothing)" + Environment.NewLine : m_Gui);
		}
		foreach (TextMesh l_TextMesh in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
		{
			string l_Text;
			if (!m_Texts.TryGetValue(l_TextMesh, out l_Text) || l_Text != l_TextMesh.text)
			{
				m_Texts[l_TextMesh] = l_TextMesh.text;
				l_Output.AppendLine("text " + l_TextMesh.name + ": " + l_TextMesh.text);
			}
		}
		return l_Output.ToString();
	}

	private static string Describe(GUIRecord a_Record)
	{
		string l_Line = "gui: " + a_Record.kind;
		switch (a_Record.kind)
		{
			case "Slider":
				l_Line += " " + a_Record.value.ToString("0.00", CultureInfo.InvariantCulture);
				break;
			case "Toggle":
				l_Line += " " + (a_Record.value > 0.5f ? "on" : "off");
				break;
			case "ScrollView":
				l_Line += " at " + a_Record.value.ToString("0", CultureInfo.InvariantCulture);
				break;
			case "Texture":
				l_Line += " (fade)";
				break;
		}
		if (a_Record.text.Length > 0)
		{
			l_Line += " \"" + a_Record.text.Replace("\n", "\\n") + "\"";
		}
		if (a_Record.controlName != null && a_Record.controlName != a_Record.text)
		{
			l_Line += " [" + a_Record.controlName + "]";
		}
		return a_Record.isFocused ? l_Line + " (focused)" : l_Line;
	}
}
