/*
 * Runs the example program end to end. It feeds scripted input lines (keys, waits, clicks and a
 * mouse position) through standard input and captures standard output. It then checks the printed
 * scene loads, focused buttons, texts and sounds, and the state left behind.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: the example reads one frame a line and prints what the game shows.
/// </summary>
public class ExampleTests : World
{
	[Fact]
	public void TheExampleStartsInTheNamedSceneAndPrintsWhatChanged()
	{
		// The console streams are saved here and restored in the finally block, so later tests see
		// the real console even if Main throws.
		TextReader l_In = Console.In;
		TextWriter l_Out = Console.Out;
		StringWriter l_Output = new StringWriter();
		try
		{
			Console.SetIn(new StringReader("wait:2\ndown wait:1\nclick:Start wait:60\nmouse:10,20\n"));
			Console.SetOut(l_Output);
			Program.Main(new string[] { "0" });
		}
		finally
		{
			Console.SetIn(l_In);
			Console.SetOut(l_Out);
		}
		string l_Printed = l_Output.ToString();
		Assert.StartsWith("scene 0 loaded", l_Printed);
		Assert.Contains("gui: Button \"Intro\" (focused)", l_Printed);
		Assert.Contains("text Progress: 0 %", l_Printed);
		Assert.Contains("sound: menu move (volume ", l_Printed);
		Assert.Contains("gui: Button \"Start\" (focused)", l_Printed);
		Assert.Contains("scene 2 loaded", l_Printed);
		Assert.Contains("text Description: Arrows move", l_Printed);
		// The last input line moves the mouse to (10, 20), and that position must still hold after
		// Main returns.
		Assert.Equal(new Vector3(10, 20, 0), Input.mousePosition);
		Assert.Same(KongregateManager.Instance, Driver.Find("MyUnityObject").GetComponent<KongregateManager>());
	}
}
