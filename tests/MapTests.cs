/*
 * Tests drive the world map scene (scene 2) with scripted input strings passed to Run on a Driver,
 * then check the saved level statuses, the egg's position and motion, the connection line meshes,
 * the camera fade, sounds and the map GUI. Each test writes the save through SetStatus and
 * CurrentLocationsStorage before the scene starts, because the map reads that state when it loads.
 * Statuses are read back from storage through Status, not from scene components. Some tests
 * replace the scene build with Host.RegisterScene to rewire connections or add objects, then load
 * it with Application.LoadLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The world map (scene 2), through the example's map scene.
/// </summary>
public class MapTests : World
{
	/// <summary>
	/// Builds a fresh storage view for the current slot, map 1 and the given level, so the result
	/// reflects what the map wrote to the save.
	/// </summary>
	private static MapLocationStatusEnum Status(int a_Level)
	{
		return new LevelStatusStorage(CurrentLocationsStorage.CurrentSlot, 1, a_Level).LevelStatus;
	}

	private static MapEgg Egg()
	{
		return (MapEgg)Object.FindObjectOfType(typeof(MapEgg));
	}

	/// <summary>
	/// Projects the location's world position into viewport space (0 to 1) and scales it by the
	/// screen size to get pixels; for example viewport (0.5, 0.5) on an 800 by 600 screen gives
	/// "mouse:400,300". Callers append " mouse_0" to click there.
	/// </summary>
	private static string ScreenPointOfLocation(int a_Level)
	{
		Vector3 l_Viewport = Camera.main.WorldToViewportPoint(Driver.Find("Location " + a_Level).transform.position);
		return "mouse:" + (l_Viewport.x * Screen.width) + "," + (l_Viewport.y * Screen.height);
	}

	private static Mesh LineOf(string a_Connection)
	{
		return Driver.Find(a_Connection).GetComponent<MeshFilter>().sharedMesh;
	}

	[Fact]
	public void TheMapReadsTheSaveAndPlacesTheEggAtTheCurrentLevel()
	{
		// Level 3 is saved as JustCompleted and as the current level; loading the map turns it
		// into Completed, as the first assertion checks.
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(3, MapLocationStatusEnum.JustCompleted);
		CurrentLocationsStorage.CurrentMap = 1;
		CurrentLocationsStorage.CurrentLevel = 3;
		// Save must come before Driver.Start, since the map reads the stored current map and level
		// while it loads.
		CurrentLocationsStorage.Save();
		Driver l_Driver = Driver.Start(2);
		Run(l_Driver, "");
		Assert.Equal(MapLocationStatusEnum.Completed, Status(3));
		Assert.Equal(MapLocationStatusEnum.Locked, Driver.Find("Location 2").GetComponent<ChuckMapLocation>().status);
		// Location 3 sits at x = 8 in this map (locations 1 and 2 are at 0 and 4), and the egg
		// rests 0.5 above the location.
		Assert.Equal(new Vector3(8, 0.5f, 0), Egg().transform.position);
		// The fade starts fully opaque and has reached zero 30 frames later.
		Assert.Equal(1.0f, CameraFadeManager.Instance.Alpha);
		Run(l_Driver, "wait:30");
		Assert.Equal(0.0f, CameraFadeManager.Instance.Alpha);
		// Connection 1-2 is drawn with the map's connection material because level 1 is completed,
		// even though level 2 is still locked.
		Assert.Equal(Driver.Find("Map").GetComponent<Map>().connectionMaterial, Driver.Find("Connection 1-2").GetComponent<MeshRenderer>().sharedMaterial);
		AssertNoErrors();
	}

	[Fact]
	public void EnterLoadsTheLevelTheEggStandsOn()
	{
		// With an untouched save the egg stands on level 1, so Enter loads that level's scene.
		Driver l_Driver = Driver.Start(2);
		Run(l_Driver, "wait:30");
		int l_Sounds = Host.sounds.Count;
		Run(l_Driver, "return", "");
		Assert.True(CameraFadeManager.Instance.IsFading);
		Run(l_Driver, "wait:60");
		// Level n loads scene n + 2 in these tests: level 1 is scene 3, level 2 scene 4, level 3
		// scene 5.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, CurrentLocationsStorage.CurrentLevel);
		Assert.Contains(SoundsSince(l_Sounds), l_Clip => l_Clip.StartsWith("level song"));
		AssertNoErrors();

		// Level 4 is past the three locations of map 1; the loader logs the exception from its
		// coroutine and the scene stays at 3.
		SceneLookupManager.Instance.LoadLevel(1, 4);
		Run(l_Driver, "wait:60");
		Assert.Contains(Host.log, l_Line => l_Line.StartsWith("Error: Exception in a coroutine of SceneLookupManager: ArgumentOutOfRangeException"));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void AClickOnTheEggsLocationLoadsItsLevel()
	{
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Unlocked);
		CurrentLocationsStorage.CurrentLevel = 2;
		CurrentLocationsStorage.Save();
		Driver l_Driver = Driver.Start(2);
		// The egg already stands on level 2, so one click on that location loads its scene (4)
		// with no walk first.
		Run(l_Driver, "wait:30", ScreenPointOfLocation(2) + " mouse_0", "wait:60");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void AJustCompletedLevelOpensItsConnectionWithAnAnimation()
	{
		// Only level 1 is JustCompleted, so loading the map starts the one-second unlock animation
		// of the connection toward level 2 and plays the "unlock" sound.
		SetStatus(1, MapLocationStatusEnum.JustCompleted);
		Driver l_Driver = Driver.Start(2);
		int l_Sounds = Host.sounds.Count;
		Run(l_Driver, "");
		Map l_Map = Driver.Find("Map").GetComponent<Map>();
		Assert.Equal(1.0f, l_Map.connectionUnlockTime);
		Assert.Contains("unlock", SoundsSince(l_Sounds));
		Assert.True(l_Map.IsUnlockingConnections);

		// Each connection mesh has two vertices per line point, so the midpoint of the first pair
		// is the line's start and the midpoint of the last pair its current tip; after 29 frames
		// the tip is partway along, between x = 1 and x = 3.
		Run(l_Driver, "wait:29");
		Mesh l_Half = LineOf("Connection 1-2");
		Vector3 l_Start = 0.5f * (l_Half.vertices[0] + l_Half.vertices[1]);
		Vector3 l_End = 0.5f * (l_Half.vertices[l_Half.vertices.Length - 2] + l_Half.vertices[l_Half.vertices.Length - 1]);
		Assert.True(l_Start.magnitude < 1e-3f);
		Assert.True(l_End.x > 1.0f && l_End.x < 3.0f);
		// Arrow input is not acted on while connections are unlocking; the egg stays still.
		Run(l_Driver, "right");
		Assert.False(Egg().IsMoving);

		Run(l_Driver, "wait:40");
		Assert.False(l_Map.IsUnlockingConnections);
		Assert.Equal(MapLocationStatusEnum.Completed, Status(1));
		Assert.Equal(MapLocationStatusEnum.Unlocked, Status(2));
		Assert.Equal(MapConnectionStatusEnum.Unlocked, Driver.Find("Connection 1-2").GetComponent<MapConnection>().Status);
		Mesh l_Whole = LineOf("Connection 1-2");
		// Once the animation has finished, the line's tip has reached location 2 at x = 4.
		Assert.True(0.5f * (l_Whole.vertices[l_Whole.vertices.Length - 2] + l_Whole.vertices[l_Whole.vertices.Length - 1]).x > 3.99f);

		// Reloading the map with level 2 JustCompleted repeats the same flow one step on and
		// unlocks level 3.
		SetStatus(2, MapLocationStatusEnum.JustCompleted);
		Application.LoadLevel(2);
		Run(l_Driver, "wait:90");
		Assert.Equal(MapLocationStatusEnum.Unlocked, Status(3));
		AssertNoErrors();
	}

	[Fact]
	public void AConnectionOpenedFromItsSecondEndGrowsFromThatEnd()
	{
		// The rebuilt scene swaps the ends of connection 2-3 and makes it non-directional, so
		// level 2 becomes its second end; connection 1-2 is also rewired to run from location 2
		// back to the original first location.
		Host.RegisterScene(2, () =>
		{
			Scenes.BuildMap();
			MapConnection l_Connection = Driver.Find("Connection 2-3").GetComponent<MapConnection>();
			l_Connection.isDirectional = false;
			MapLocation l_Location2 = l_Connection.mapLocation1;
			l_Connection.mapLocation1 = l_Connection.mapLocation2;
			l_Connection.mapLocation2 = l_Location2;
			MapConnection l_Directional = Driver.Find("Connection 1-2").GetComponent<MapConnection>();
			l_Directional.mapLocation2 = l_Directional.mapLocation1;
			l_Directional.mapLocation1 = l_Location2;
		});
		SetStatus(2, MapLocationStatusEnum.JustCompleted);
		Driver l_Driver = new Driver();
		Application.LoadLevel(2);
		// After 14 frames the first vertex pair stays at the fixed end (x above 3.99) while the
		// tip has moved only partway, x between 2.5 and 4.
		Run(l_Driver, "", "wait:14");
		Mesh l_Quarter = LineOf("Connection 2-3");
		Vector3 l_First = 0.5f * (l_Quarter.vertices[0] + l_Quarter.vertices[1]);
		Vector3 l_Last = 0.5f * (l_Quarter.vertices[l_Quarter.vertices.Length - 2] + l_Quarter.vertices[l_Quarter.vertices.Length - 1]);
		Assert.True(l_First.x > 3.99f);
		Assert.True(l_Last.x > 2.5f && l_Last.x < 4.0f);
		Run(l_Driver, "wait:20");
		Mesh l_More = LineOf("Connection 2-3");
		// Twenty frames later the tip's x is lower than the earlier sample, so the line keeps
		// growing from level 2's end.
		Assert.True(0.5f * (l_More.vertices[l_More.vertices.Length - 2] + l_More.vertices[l_More.vertices.Length - 1]).x < l_Last.x);
		Run(l_Driver, "wait:40");
		Assert.Equal(MapLocationStatusEnum.Unlocked, Status(3));
		Assert.Equal(MapLocationStatusEnum.Completed, Status(2));
	}

	[Fact]
	public void AClickWalksTheShortestOpenPathAndALockedTargetStaysPut()
	{
		// Levels 1 and 2 are completed and 3 is unlocked, so the egg can walk from location 1
		// through 2 to 3.
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Completed);
		SetStatus(3, MapLocationStatusEnum.Unlocked);
		Driver l_Driver = Driver.Start(2);
		Run(l_Driver, "wait:30");
		Assert.Equal(MapConnectionStatusEnum.Unlocked, Driver.Find("Connection 2-3").GetComponent<MapConnection>().Status);
		Run(l_Driver, ScreenPointOfLocation(3) + " mouse_0", "wait:20");
		Assert.True(Egg().IsMoving);
		Quaternion l_Rolled = Egg().transform.rotation;
		// The egg rotates while it walks; more than 10 degrees from upright shows it is rolling.
		Assert.True(Quaternion.Angle(Quaternion.identity, l_Rolled) > 10.0f);
		AudioSource l_Rolling = Driver.Find("Rolling Sound Source").GetComponent<AudioSource>();
		Assert.True(l_Rolling.isPlaying);
		// A click on location 1 during the walk does not change the target: after 300 frames the
		// egg stands at location 3 and the rolling sound has stopped.
		Run(l_Driver, ScreenPointOfLocation(1) + " mouse_0", "wait:300");
		Assert.True(Vector3.Distance(new Vector3(8, 0.5f, 0), Egg().transform.position) < 1e-3f);
		Assert.False(l_Rolling.isPlaying);

		// CurrentLevel is set after LoadLevel is called and before Run steps any frame; the egg's
		// asserted start at location 3 depends on it.
		SetStatus(1, MapLocationStatusEnum.Locked);
		Application.LoadLevel(2);
		CurrentLocationsStorage.CurrentLevel = 3;
		// Location 1 is now locked, so clicking it leaves the egg where it is.
		Run(l_Driver, "wait:30", ScreenPointOfLocation(1) + " mouse_0", "wait:30");
		Assert.True(Vector3.Distance(new Vector3(8, 0.5f, 0), Egg().transform.position) < 1e-3f);
		// Clicking the location the egg already stands on loads its level, scene 5 for level 3.
		Run(l_Driver, ScreenPointOfLocation(3) + " mouse_0", "wait:60");
		Assert.Equal(5, Application.loadedLevel);

		// Level 3 is unlocked, but the path to it leads through the locked level 2.
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Locked);
		Application.LoadLevel(2);
		CurrentLocationsStorage.CurrentLevel = 1;
		Run(l_Driver, "wait:30");
		// Both clicks target level 3, which is unlocked but reachable only through the locked
		// level 2, so no level loads and the egg stays at location 1.
		Run(l_Driver, ScreenPointOfLocation(3) + " mouse_0", "wait:30", ScreenPointOfLocation(3) + " mouse_0", "wait:60");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(new Vector3(0, 0.5f, 0), Egg().transform.position);
		AssertNoErrors();
	}

	[Fact]
	public void TheMapGUIShowsTheStatisticsOfACompletedLocationOnly()
	{
		// Level 1 gets statistics directly in storage: 7 cherries, a best time of 12.34 and the
		// bit of feather index 1.
		LevelStatisticsStorage l_Level1 = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, 1, 1);
		l_Level1.LevelStatus = MapLocationStatusEnum.Completed;
		l_Level1.NumberOfCollectedCherries = 7;
		l_Level1.BestTime = 12.34f;
		l_Level1.CollectedFeathers = LevelStatisticsStorage.BitValueOfFeatherWithIndex(1);
		SetStatus(2, MapLocationStatusEnum.Unlocked);
		Driver l_Driver = Driver.Start(2);
		Run(l_Driver, "wait:30");
		Assert.Equal("7 / 100", Driver.Find("Cherries").GetComponent<TextMesh>().text);
		// The best time is shown with one decimal, 12.34 becoming "12.3".
		Assert.Equal("12.3", Driver.Find("Time").GetComponent<TextMesh>().text);
		Assert.Equal(FeatherState.NeverCollected, Driver.Find("FeatherGUI 1").GetComponent<FeatherGUI>().State);
		// These two assertions pin which FeatherGUI reflects the stored bit of feather index 1.
		Assert.Equal(FeatherState.PreviouslyCollected, Driver.Find("FeatherGUI 0").GetComponent<FeatherGUI>().State);

		// One frame after leaving level 1 the cherry text is already empty; level 2 is only
		// unlocked, so it shows a description but no statistics.
		Run(l_Driver, "right wait:1");
		Assert.Equal("", Driver.Find("Cherries").GetComponent<TextMesh>().text);
		Run(l_Driver, "wait:300");
		Assert.Equal("", Driver.Find("Cherries").GetComponent<TextMesh>().text);
		Assert.NotEqual("", Driver.Find("Description").GetComponent<TextMesh>().text);
		Run(l_Driver, "escape");
		Assert.Equal("", Driver.Find("Description").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void EscapeOpensTheMapMenuWhichHoldsTheEggAndLeadsBackToTheMainMenu()
	{
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Unlocked);
		// The test starts at the main menu (scene 0) and then loads the map, so the initAPI count
		// at the end covers a trip to the map and back.
		Driver l_Driver = Driver.Start(0);
		Host.RegisterScene(2, () =>
		{
			Scenes.BuildMap();
			// A second MapManager is added to the scene; the assertion below expects Instance to
			// remain the scene's own "MapManager" object.
			new GameObject("Second MapManager").AddComponent<MapManager>();
		});
		Application.LoadLevel(2);
		Run(l_Driver, "wait:30", "escape", "");
		Assert.Same(Driver.Find("MapManager").GetComponent<MapManager>(), MapManager.Instance);
		Assert.Equal(new List<string> { "Continue", "Options", "Back to Main Menu" }, Drawn("Button"));
		// While the menu is open, arrow input does not move the egg.
		Run(l_Driver, "right", "wait:10");
		Assert.False(Egg().IsMoving);
		// Button names are clicked with underscores in place of spaces, as in
		// "click:Back_to_Main_Menu".
		Run(l_Driver, "click:Continue", "");
		Assert.Empty(Drawn("Button"));
		// "p" opens the menu again before Options is clicked; pressing "p" a second time closes
		// the options sliders.
		Run(l_Driver, "p", "click:Options", "");
		Assert.Equal(new List<string> { "Sound", "Music" }, Drawn("Slider"));
		Run(l_Driver, "p", "");
		Assert.Empty(Drawn("Slider"));
		Run(l_Driver, "escape", "click:Back_to_Main_Menu", "wait:60");
		Assert.Equal(0, Application.loadedLevel);
		// Returning to the main menu must not log initAPI a second time.
		Assert.Single(Host.log.FindAll(l_Line => l_Line.Contains("initAPI")));
		AssertNoErrors();
	}

	[Fact]
	public void TheIdleEggStraightensUpAndAnimatesUntilAnArrowIsPressed()
	{
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Unlocked);
		Driver l_Driver = Driver.Start(2);
		// After walking to level 2 and resting 300 frames the egg is not yet animating; the idle
		// animation begins within the next 120 frames with an "egg prepare" sound and the egg
		// turned back upright.
		Run(l_Driver, "wait:30", "right", "wait:300");
		EggAnimation l_Animation = Egg().GetComponentInChildren<EggAnimation>();
		Assert.False(l_Animation.IsAnimating);
		int l_Sounds = Host.sounds.Count;
		Run(l_Driver, "wait:120");
		Assert.Contains("egg prepare", SoundsSince(l_Sounds));
		Assert.Equal(Quaternion.identity, Egg().transform.rotation);
		Assert.True(l_Animation.IsAnimating);
		// An arrow press ends the idle animation and starts a walk.
		Run(l_Driver, "left", "wait:5");
		Assert.False(l_Animation.IsAnimating);
		Assert.True(Egg().IsMoving);

		l_Sounds = Host.sounds.Count;
		// Steps single frames until the next "egg prepare" sound, at most 600, so the loop ends
		// even if the sound never comes.
		for (int i = 0; i < 600 && !SoundsSince(l_Sounds).Contains("egg prepare"); ++i)
		{
			Run(l_Driver, "");
		}
		l_Sounds = Host.sounds.Count;
		// Pressing up in the frame right after the idle sequence has begun produces another "egg
		// prepare" sound.
		Run(l_Driver, "up");
		Assert.Contains("egg prepare", SoundsSince(l_Sounds));
	}

	[Fact]
	public void MapMoverMovesItsFigureAndItsButtonsRewriteTheSave()
	{
		SetStatus(1, MapLocationStatusEnum.Completed);
		SetStatus(2, MapLocationStatusEnum.Unlocked);
		// The rebuilt scene disables the egg and the map GUI and adds a MapMover figure instead;
		// the figure stays inactive until its map, camera and layer mask are set, because Unity
		// runs a component's Awake and OnEnable only once its object is active.
		Host.RegisterScene(2, () =>
		{
			Scenes.BuildMap();
			Driver.Find("Egg").SetActive(false);
			Driver.Find("MapGUI").SetActive(false);
			GameObject l_Figure = new GameObject("Figure");
			l_Figure.SetActive(false);
			MapMover l_Mover = l_Figure.AddComponent<MapMover>();
			l_Mover.map = Driver.Find("Map").GetComponent<Map>();
			l_Mover.usedCamera = Camera.main;
			l_Mover.layers = 1 << Scenes.c_LocationLayer;
			l_Figure.SetActive(true);
		});
		Driver l_Driver = new Driver();
		Application.LoadLevel(2);
		Run(l_Driver, "wait:30");
		// The figure starts at location 1, at the origin with no 0.5 height offset.
		Assert.Equal(Vector3.zero, Driver.Find("Figure").transform.position);
		// The MapMover draws buttons that write the save directly: "Set as Just Completed" marks
		// the current level JustCompleted.
		Run(l_Driver, "click:Set_as_Just_Completed", "wait:2");
		Assert.Equal(MapLocationStatusEnum.JustCompleted, Status(1));
		// The 90 frames let the unlock animation finish; afterwards level 1 is Completed and
		// "right" carries the figure to location 2 at (4, 0, 0).
		Run(l_Driver, "wait:90", "right", "wait:300");
		Assert.Equal(MapLocationStatusEnum.Completed, Status(1));
		Assert.Equal(new Vector3(4, 0, 0), Driver.Find("Figure").transform.position);

		Run(l_Driver, "click:To_Start_Location", "wait:2");
		Assert.Equal(Vector3.zero, Driver.Find("Figure").transform.position);
		// "Lock all" sets every level of the map to Locked, here checked for levels 1 and 2.
		Run(l_Driver, "click:Lock_all", "wait:2");
		Assert.Equal(MapLocationStatusEnum.Locked, Status(1));
		Assert.Equal(MapLocationStatusEnum.Locked, Status(2));
	}
}
