/*
 * Checks the main menu of scene 0 and the map selector of scene 1 by scripted input. It covers
 * keyboard and mouse focus, activation, the option volumes, the scrolling credits, starting a game
 * and the progress text. Each test starts its scene through the Driver, feeds input with Run, and
 * reads the drawn buttons, the focused control and the sounds played.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu (scene 0) and the map selector (scene 1), through the example's scenes.
/// </summary>
public class MainMenuTests : World
{
	/// <summary>
	/// Finds where a control appears for the mouse: the centre of its recorded rect passes through
	/// the GUI matrix, then y is flipped, since GUI coordinates run down from the top and screen
	/// coordinates up from the bottom.
	/// </summary>
	private static Vector3 ScreenPointOf(string a_ControlName)
	{
		GUIRecord l_Record = Host.gui.Find(l_Candidate => l_Candidate.controlName == a_ControlName);
		Vector3 l_Point = l_Record.matrix.MultiplyPoint(new Vector3(l_Record.rect.center.x, l_Record.rect.center.y, 0));
		return new Vector3(l_Point.x, Screen.height - l_Point.y, 0);
	}

	[Fact]
	public void TheMainMenuShowsItsButtonsAndMovesTheFocusWrappingAtBothEnds()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:1");
		Assert.Equal(new List<string> { "Intro", "Start", "Options", "Credits" }, Drawn("Button"));
		Assert.Equal("Intro", Focused());

		int l_Sounds = Host.sounds.Count;
		// Up from the first button wraps to the last and down from the last wraps to the first;
		// tab and shift-tab move forward and back, each move playing one menu-move sound.
		Run(l_Driver, "up wait:1");
		Assert.Equal("Credits", Focused());
		Run(l_Driver, "down wait:1");
		Assert.Equal("Intro", Focused());
		Run(l_Driver, "tab wait:1");
		Assert.Equal("Start", Focused());
		Run(l_Driver, "tab left_shift wait:1");
		Assert.Equal("Intro", Focused());
		Assert.Equal(new List<string> { "menu move", "menu move", "menu move", "menu move" }, SoundsSince(l_Sounds));
		AssertNoErrors();
	}

	[Fact]
	public void TheMouseFocusesAButtonOnlyWhileItMoves()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:1");
		Vector3 l_Options = ScreenPointOf("Options");
		Run(l_Driver, "mouse:" + l_Options.x + "," + l_Options.y);
		Assert.Equal("Options", Focused());
		// Once the mouse rests, keys move the focus again: down from Options reaches Credits.
		Run(l_Driver, "down wait:1", "");
		Assert.Equal("Credits", Focused());
	}

	[Fact]
	public void ReturnOrAClickActivatesTheFocusedButtonOnceAndBackReturns()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:1");
		int l_Sounds = Host.sounds.Count;
		// Return activates the focused Intro once, with one select sound; Back returns with the
		// focus reset to Intro.
		Run(l_Driver, "return wait:1");
		Assert.Equal(new List<string> { "menu select" }, SoundsSince(l_Sounds));
		Assert.Equal(new List<string> { "Back" }, Drawn("Button"));
		Assert.Contains("An egg rolls out into the world.", Drawn("Label"));

		Run(l_Driver, "click:Back", "");
		Assert.Equal(new List<string> { "Intro", "Start", "Options", "Credits" }, Drawn("Button"));
		Assert.Equal("Intro", Focused());
	}

	[Fact]
	public void TheOptionsSlidersSetTheVolumesAndMuteFlipsOnce()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:1", "click:Options", "");
		Assert.Equal("Sound", Focused());
		Assert.Equal(new List<string> { "Sound", "Music" }, Drawn("Slider"));

		// Thirty presses of left bring the sound volume to 0.5, and ninety more hold it at 0
		// without going below; music stays at 1 until its slider gets the focus.
		for (int i = 0; i < 30; ++i)
		{
			Run(l_Driver, "left");
		}
		Assert.Equal(0.5f, AbstractAudioVolumeManager.Instance.SoundVolume, 1);
		for (int i = 0; i < 90; ++i)
		{
			Run(l_Driver, "left");
		}
		Assert.Equal(0.0f, AbstractAudioVolumeManager.Instance.SoundVolume);
		Assert.Equal(1.0f, AbstractAudioVolumeManager.Instance.MusicVolume);

		Run(l_Driver, "down wait:1");
		Run(l_Driver, "left");
		Assert.True(AbstractAudioVolumeManager.Instance.MusicVolume < 1.0f);

		// Mute flips once per activation, whether by a click or by return on the focused toggle.
		Run(l_Driver, "click:Mute");
		Assert.True(AbstractAudioVolumeManager.Instance.IsMuted);
		Run(l_Driver, "down wait:1", "return", "");
		Assert.False(AbstractAudioVolumeManager.Instance.IsMuted);

		Run(l_Driver, "click:Back", "");
		Assert.Equal(4, Drawn("Button").Count);
	}

	[Fact]
	public void TheCreditsScrollAndStartFromTheTopWhenEnteredAgain()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:1", "click:Credits", "wait:59");
		// After 59 frames, about one second, the scroll offset is near scrollSpeed; entering the
		// credits again starts near the top.
		float l_Scroll = Host.gui.Find(l_Record => l_Record.kind == "ScrollView").value;
		MainMenuCredits l_Credits = (MainMenuCredits)Object.FindObjectOfType(typeof(MainMenuCredits));
		Assert.Equal(l_Credits.scrollSpeed, l_Scroll, 0);

		Run(l_Driver, "click:Back", "wait:1", "click:Credits");
		Assert.True(Host.gui.Find(l_Record => l_Record.kind == "ScrollView").value < 1.0f);
	}

	[Fact]
	public void StartFadesOutSavesMapOneAndLoadsTheMap()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:30", "click:Start", "");
		// The scene changes only when the fade-out ends 30 frames later; scene 2 then loads, map 1
		// is stored for slot 1, and the fade-in follows.
		Assert.True(CameraFadeManager.Instance.IsFading);
		Assert.Equal(0, Application.loadedLevel);
		Run(l_Driver, "wait:30");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Current Map: 1"));
		Run(l_Driver, "wait:30");
		Assert.Equal(0.0f, CameraFadeManager.Instance.Alpha);
		Assert.NotNull(MapManager.Instance);
		AssertNoErrors();
	}

	[Fact]
	public void TheProgressShowsTheCompletionAsAWholePercent()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "");
		Assert.Equal("0 %", Driver.Find("Progress").GetComponent<TextMesh>().text);

		LevelStatisticsStorage l_Level = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, 1, 1);
		l_Level.LevelStatus = MapLocationStatusEnum.Completed;
		// Reloading scene 0 after a completed level shows a non-zero whole percent.
		Application.LoadLevel(0);
		Run(l_Driver, "", "");
		Assert.NotEqual("0 %", Driver.Find("Progress").GetComponent<TextMesh>().text);
		Assert.EndsWith(" %", Driver.Find("Progress").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheMapSelectorTurnsBetweenMapsAndSelectsAnUnlockedOne()
	{
		Driver l_Driver = Driver.Start(1);
		Run(l_Driver, "");
		Assert.Equal(new List<string> { "<-", "Select", "->" }, Drawn("Button"));
		MapSelector l_Selector = (MapSelector)Object.FindObjectOfType(typeof(MapSelector));
		Transform l_Map2 = l_Selector.transform.GetChild(1);
		// Locked maps show the locked material, unlocked maps their own.
		Assert.Equal(l_Selector.lockedMaterial, l_Map2.GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(l_Selector.mapMaterials[0], l_Selector.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial);

		// No buttons are drawn while the selector turns; afterwards the locked map 2 stands in
		// front, unrotated, with no Select button.
		Run(l_Driver, "click:->", "");
		Assert.Empty(Drawn("Button"));
		Run(l_Driver, "wait:60");
		Assert.Equal(0.0f, CameraFadeManager.Instance.Alpha);
		Assert.Equal(new List<string> { "<-", "->" }, Drawn("Button"));
		Assert.True(l_Map2.position.z < l_Selector.transform.GetChild(0).position.z);
		Assert.Equal(Quaternion.identity, l_Map2.rotation);

		// Turning once more and selecting loads scene 2.
		Run(l_Driver, "click:->", "wait:60", "click:Select", "wait:30");
		Assert.Equal(2, Application.loadedLevel);
		AssertNoErrors();
	}
}
