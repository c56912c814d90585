/*
 * Checks the framework's pieces: per-slot save storages, the completion share, the portal manager,
 * message senders and hubs, startup jobs, singleton managers, menus, the frame-rate display, and
 * the math and spline helpers. Each test builds what it needs on the shared World base, either by
 * starting a scene with Driver.Start or by adding components to new game objects. It then advances
 * frames with Host.Step, or with scripted input through Run, and checks stored values, Host.log,
 * Host.sounds or drawn GUI records. Components whose fields must be set before they wake are added
 * to inactive objects that are activated afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Saves, progress, the web portal and the framework's own pieces.
/// </summary>
public class FrameworkTests : World
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this list starts empty in every test that uses
	/// it.
	/// </summary>
	private List<string> m_Received = new List<string>();

	/// <summary>
	/// A sender that tells how many listeners it holds.
	/// </summary>
	private class CountingSender<M> : MessageSender<M> where M : Message
	{
		/// <summary>
		/// Reads the listener list the base sender keeps, so tests can watch listeners register and
		/// unregister as components are enabled, disabled or destroyed.
		/// </summary>
		public int Count
		{
			get { return m_Listeners.Count; }
		}
	}

	/// <summary>
	/// A listener that records which one received a message.
	/// </summary>
	private class NamedListener : IMessageListener<ExampleMessage1>
	{
		private string m_Name;
		private List<string> m_Received;

		public NamedListener(string a_Name, List<string> a_Received)
		{
			m_Name = a_Name;
			m_Received = a_Received;
		}

		/// <summary>
		/// Appends its own name to the shared list, so the list order records the order of
		/// delivery.
		/// </summary>
		public void OnReceiveMessage(ExampleMessage1 a_Message)
		{
			m_Received.Add(m_Name);
		}
	}

	/// <summary>
	/// The portal manager, with the user it took in view.
	/// </summary>
	private class PortalManager : KongregateManager
	{
		public string User
		{
			// Joins the id, name, token and connection flag the portal manager stored, so one
			// string comparison checks all four.
			get { return m_UserId + " " + m_Username + " " + m_GameAuthToken + " " + m_IsConnectedToKongregate; }
		}
	}

	[Fact]
	public void TheCurrentLocationsAreKeptPerSlotAndWrittenBySave()
	{
		// A fresh save starts in slot 1, on map 1, at level 1.
		Assert.Equal(1, CurrentLocationsStorage.CurrentSlot);
		Assert.Equal(1, CurrentLocationsStorage.CurrentMap);
		Assert.Equal(1, CurrentLocationsStorage.CurrentLevel);
		CurrentLocationsStorage.CurrentLevel = 3;
		// The current level is kept per map: switching map 2 and back to 1 keeps level 3, while
		// map 2 starts at its default of 1.
		CurrentLocationsStorage.CurrentMap = 1;
		Assert.Equal(3, CurrentLocationsStorage.CurrentLevel);
		CurrentLocationsStorage.CurrentMap = 2;
		Assert.Equal(1, CurrentLocationsStorage.CurrentLevel);
		CurrentLocationsStorage.CurrentLevel = 4;
		// Writing the key directly does not change the value already held, and Save then writes
		// the held 4 over the 7; the key joins slot 1 and map 2.
		PlayerPrefs.SetInt("Current Level: 1, 2", 7);
		Assert.Equal(4, CurrentLocationsStorage.CurrentLevel);
		CurrentLocationsStorage.Save();
		Assert.Equal(4, PlayerPrefs.GetInt("Current Level: 1, 2"));

		PlayerPrefs.SetInt("Current Map: 2", 3);
		PlayerPrefs.SetInt("Current Level: 2, 3", 5);
		// Changing the slot reads that slot's map and level from their keys: map 3, then level 5
		// under slot 2 and map 3.
		CurrentLocationsStorage.CurrentSlot = 2;
		Assert.Equal(3, CurrentLocationsStorage.CurrentMap);
		Assert.Equal(5, CurrentLocationsStorage.CurrentLevel);
		CurrentLocationsStorage.Save();
		CurrentLocationsStorage.Load();
		Assert.Equal(2, CurrentLocationsStorage.CurrentSlot);
	}

	[Fact]
	public void TheStoragesKeepTheirValuesPerSlotMapAndLevel()
	{
		// Status is stored per slot, map and level, and an unset status reads as Locked.
		new LevelStatusStorage(1, 1, 2).LevelStatus = MapLocationStatusEnum.Unlocked;
		Assert.Equal(MapLocationStatusEnum.Unlocked, new LevelStatusStorage(1, 1, 2).LevelStatus);
		Assert.Equal(MapLocationStatusEnum.Locked, new LevelStatusStorage(2, 1, 2).LevelStatus);
		Assert.Equal(MapLocationStatusEnum.Locked, new LevelStatusStorage(1, 2, 2).LevelStatus);

		LevelStatisticsStorage l_Statistics = new LevelStatisticsStorage(1, 1, 1);
		// Each setter keeps the better value. The best time keeps the lower 20 over 25, and the
		// cherry count keeps the higher 5 over 3. Feather bits are combined, so 1 and 4 read back
		// as 5 (bits 0 and 2): that is two feathers, with feather 2 collected and feather 1 not.
		l_Statistics.BestTime = 20.0f;
		l_Statistics.BestTime = 25.0f;
		l_Statistics.NumberOfCollectedCherries = 5;
		l_Statistics.NumberOfCollectedCherries = 3;
		l_Statistics.CollectedFeathers = 1;
		l_Statistics.CollectedFeathers = 4;
		LevelStatisticsStorage l_Read = new LevelStatisticsStorage(1, 1, 1);
		Assert.Equal(20.0f, l_Read.BestTime);
		Assert.Equal(5, l_Read.NumberOfCollectedCherries);
		Assert.Equal(5, l_Read.CollectedFeathers);
		Assert.Equal(2, l_Read.NumberOfCollectedFeathers());
		Assert.True(l_Read.IsFeatherAlreadyCollected(2));
		Assert.False(l_Read.IsFeatherAlreadyCollected(1));
		Assert.Equal(0, new LevelStatisticsStorage(1, 1, 2).NumberOfCollectedCherries);

		// (1, 1) starts Unlocked and (1, 2) NotInitialized; storing Locked under (1, 1) leaves (2,
		// 1) Unlocked.
		Assert.Equal(MapStatusEnum.Unlocked, new MapStatusStorage(1, 1).MapStatus);
		Assert.Equal(MapStatusEnum.NotInitialized, new MapStatusStorage(1, 2).MapStatus);
		new MapStatusStorage(1, 1).MapStatus = MapStatusEnum.Locked;
		Assert.Equal(MapStatusEnum.Locked, new MapStatusStorage(1, 1).MapStatus);
		Assert.Equal(MapStatusEnum.Unlocked, new MapStatusStorage(2, 1).MapStatus);
	}

	[Fact]
	public void DeletePlayerPrefsWipesEverySaveWhenItsSceneStarts()
	{
		new LevelStatusStorage(1, 1, 1).LevelStatus = MapLocationStatusEnum.Completed;
		new GameObject("Wipe").AddComponent<DeletePlayerPrefs>();
		// One step lets the wipe component start; afterwards the completed level reads as Locked,
		// the value of an unset status.
		Host.Step();
		Assert.Equal(MapLocationStatusEnum.Locked, new LevelStatusStorage(1, 1, 1).LevelStatus);
	}

	[Fact]
	public void TheCompletionWeighsCherriesFeathersAndCompletedLevels()
	{
		Driver.Start(0);
		Assert.Equal(0.0f, CompletionCalculator.CalculateCompletion());
		LevelStatisticsStorage l_Level = new LevelStatisticsStorage(1, 1, 2);
		l_Level.LevelStatus = MapLocationStatusEnum.JustCompleted;
		l_Level.NumberOfCollectedCherries = 60;
		l_Level.CollectedFeathers = 7;
		// A just-completed level with 60 cherries and 7 feathers is expected to count as one
		// third. Adding a completed level with nothing collected raises it to one half, so such a
		// level adds one sixth.
		Assert.Equal(1.0f / 3.0f, CompletionCalculator.CalculateCompletion(), 5);
		new LevelStatusStorage(1, 1, 1).LevelStatus = MapLocationStatusEnum.Completed;
		Assert.Equal(0.5f, CompletionCalculator.CalculateCompletion(), 5);
		// Reloading scene 0 and stepping two frames refreshes the progress text, which shows 0.5
		// as the whole percent 50 %.
		Application.LoadLevel(0);
		Host.Step(2);
		Assert.Equal("50 %", Driver.Find("Progress").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ThePortalIsAskedToLoadTakesTheUserAndGetsTheCompletion()
	{
		GameObject l_Portal = new GameObject("Portal");
		PortalManager l_Manager = l_Portal.AddComponent<PortalManager>();
		// The manager is added before scene 0 starts; after one step it is the instance and has
		// asked the page, through an evaluated script, to load the API and call back its handler
		// on MyUnityObject.
		Driver.Start(0);
		Host.Step();
		Assert.Same(l_Manager, KongregateManager.Instance);
		Assert.Contains(Host.log, l_Line => l_Line.StartsWith("ExternalEval: ") && l_Line.Contains("initAPI('MyUnityObject', 'OnKongregateAPILoaded')"));
		// The callback passes id, name and token separated by '|', which are expected to be stored
		// in that order with the connection flag set.
		l_Portal.SendMessage("OnKongregateAPILoaded", "42|egg|secret");
		Assert.Equal("42 egg secret True", l_Manager.User);

		new LevelStatusStorage(1, 1, 1).LevelStatus = MapLocationStatusEnum.Completed;
		// With one completed level the completion is one sixth, 16.7 %, and the submitted value is
		// 17.
		KongregateManager.Instance.Store();
		Assert.Equal("ExternalCall: kongregate.stats.submit(Completion (%), 17)", Host.log[Host.log.Count - 1]);
	}

	[Fact]
	public void ASenderDeliversInRegistrationOrderUntilUnregistered()
	{
		MessageSender<ExampleMessage1> l_Sender = new MessageSender<ExampleMessage1>();
		NamedListener l_First = new NamedListener("first", m_Received);
		NamedListener l_Second = new NamedListener("second", m_Received);
		// Listeners are called in registration order rather than creation order, and an
		// unregistered listener receives nothing more.
		l_Sender.Register(l_Second);
		l_Sender.Register(l_First);
		l_Sender.SendMessage(new ExampleMessage1());
		Assert.Equal(new List<string> { "second", "first" }, m_Received);
		l_Sender.Unregister(l_Second);
		l_Sender.SendMessage(new ExampleMessage1());
		Assert.Equal(new List<string> { "second", "first", "first" }, m_Received);
	}

	[Fact]
	public void TheHubsLiveAcrossScenesAndTheExampleListenerHearsWhileEnabled()
	{
		CountingSender<ExampleMessage1> l_Sender1 = new CountingSender<ExampleMessage1>();
		CountingSender<ExampleMessage2> l_Sender2 = new CountingSender<ExampleMessage2>();
		// Counting senders replace the hub's static senders so the test can see how many listeners
		// each holds.
		ExampleMessageManager.exampleMessage1 = l_Sender1;
		ExampleMessageManager.exampleMessage2 = l_Sender2;
		Scenes.Register();
		Host.RegisterScene(5, () =>
		{
			new GameObject("Hub").AddComponent<ExampleMessageManager>();
			new GameObject("Listener").AddComponent<ExampleListener>();
		});
		Application.LoadLevel(5);
		Host.Step();
		// The listener registers with both senders when its scene starts.
		Assert.Equal(1, l_Sender1.Count);
		Assert.Equal(1, l_Sender2.Count);
		// Loading scene 0 keeps the hub and MessageManager objects alive, while the destroyed
		// listener leaves both senders empty.
		Application.LoadLevel(0);
		Host.Step();
		Assert.NotNull(Driver.Find("Hub"));
		Assert.NotNull(Driver.Find("MessageManager"));
		Assert.Equal(0, l_Sender1.Count);
		Assert.Equal(0, l_Sender2.Count);
		// Scene 5 brings a second hub again, but only one hub remains after two steps; disabling
		// the listener unregisters it and enabling registers it again.
		Application.LoadLevel(5);
		Host.Step(2);
		Assert.Single(Object.FindObjectsOfType(typeof(ExampleMessageManager)));
		Driver.Find("Listener").GetComponent<ExampleListener>().enabled = false;
		Assert.Equal(0, l_Sender1.Count);
		Driver.Find("Listener").GetComponent<ExampleListener>().enabled = true;
		Assert.Equal(1, l_Sender1.Count);
	}

	[Fact]
	public void StartupJobsRunByPriorityAtStartAndLaterOnesAreRefused()
	{
		GameObject l_Startup = new GameObject("Startup");
		l_Startup.AddComponent<StartupManager>();
		// Jobs added before the manager starts run only on the next step, when Start runs.
		StartupManager.AddStartupJob(() => Debug.Log("Last"), 5);
		l_Startup.AddComponent<ExampleStartupUser>();
		Assert.Empty(Host.log);
		Host.Step();
		// The job with priority 5, though added first, runs after the two jobs the example user
		// adds.
		Assert.Equal(new List<string> { "Initialization", "Final Initialization", "Last" }, Host.log);
		// Once Start has run, a new job is refused with an error and never runs, so the log stays
		// at four lines.
		StartupManager.AddStartupJob(() => Debug.Log("Late"), 0);
		Host.Step();
		Assert.Equal("Error: You are not allowed to add startup jobs after 'Start' was called!", Host.log[3]);
		Assert.Equal(4, Host.log.Count);
		// With the manager disabled, adding a job neither logs an error nor runs the job.
		l_Startup.GetComponent<StartupManager>().enabled = false;
		StartupManager.AddStartupJob(() => Debug.Log("Again"), 0);
		Assert.Equal(4, Host.log.Count);
	}

	[Fact]
	public void TheExampleManagersAreSingleAndTheResourceManagerServesItsClips()
	{
		ExampleManager l_Manager = new GameObject("Manager").AddComponent<ExampleManager>();
		// Each second manager is destroyed and the first stays the instance; Find returns null for
		// the second objects after one step.
		new GameObject("Second Manager").AddComponent<ExampleManager>();
		ExampleLevelManager l_LevelManager = new GameObject("Level Manager").AddComponent<ExampleLevelManager>();
		new GameObject("Second Level Manager").AddComponent<ExampleLevelManager>();
		GameObject l_Resources = new GameObject("Resources");
		// The resource manager and its user are added inactive so killSound and sound are set
		// before the components wake on activation.
		l_Resources.SetActive(false);
		ExampleResourceManager l_ResourceManager = l_Resources.AddComponent<ExampleResourceManager>();
		l_ResourceManager.killSound = Scenes.Clip("kill", 0.5f);
		l_Resources.SetActive(true);
		GameObject l_User = new GameObject("User");
		l_User.SetActive(false);
		l_User.AddComponent<ExampleResourceManagerUser>().sound = SoundEnum.KillSound;
		l_User.SetActive(true);
		Host.Step();
		Assert.Same(l_Manager, ExampleManager.Instance);
		// The != here uses Unity's overloaded comparison, which treats a destroyed object as null.
		Assert.True(l_LevelManager != null);
		Assert.Same(l_LevelManager, ExampleLevelManager.Instance);
		Assert.Null(Driver.Find("Second Manager"));
		Assert.Null(Driver.Find("Second Level Manager"));
		// The unset healSound is reported as an error, and GetSound returns null for it; the user
		// plays the kill clip through an AudioSource on its own object.
		Assert.Contains("Error: 'healSound' is null!", Host.log);
		Assert.Null(l_ResourceManager.GetSound(SoundEnum.HealSound));
		Assert.Equal("kill", Host.sounds[0].clip.name);
		Assert.True(l_User.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheExampleMenuEntersItsOptionsWhichKeepTheirOwnValues()
	{
		GameObject l_Menu = new GameObject("Example Menu");
		// Components are added while the object is inactive so showMenuOnStart is set before they
		// wake.
		l_Menu.SetActive(false);
		l_Menu.AddComponent<ExampleMenuStyleManager>();
		l_Menu.AddComponent<ExampleMainMenu>();
		l_Menu.AddComponent<ExampleOptionsMenu>();
		l_Menu.AddComponent<MenuManager>().showMenuOnStart = true;
		l_Menu.SetActive(true);
		new GameObject("Volumes").AddComponent<AudioVolumeManager>();
		Driver l_Driver = new Driver();
		// Each string passed to Run is one input line; Options shows the two volume sliders and a
		// Back button.
		Run(l_Driver, "", "click:Options", "");
		Assert.Equal(new List<string> { "Sound", "Music" }, Drawn("Slider"));
		Assert.Equal(new List<string> { "Back" }, Drawn("Button"));
		Run(l_Driver, "click:Mute", "");
		Assert.Equal(1.0f, Host.gui.Find(l_Record => l_Record.kind == "Toggle").value);
		Assert.False(AbstractAudioVolumeManager.Instance.IsMuted);
		// Six presses of right move the focused slider to 0.1, checked to one decimal.
		for (int i = 0; i < 6; ++i)
		{
			Run(l_Driver, "right");
		}
		Assert.Equal(0.1f, Host.gui.Find(l_Record => l_Record.kind == "Slider").value, 1);
		Run(l_Driver, "click:Back", "");
		Assert.Equal(new List<string> { "Start", "Options", "Credits" }, Drawn("Button"));
		// Start and Credits leave this menu as it is.
		Run(l_Driver, "click:Start", "click:Credits", "");
		Assert.Equal(new List<string> { "Start", "Options", "Credits" }, Drawn("Button"));
	}

	[Fact]
	public void TheFrameRateIsShownOverTheMeasuringInterval()
	{
		GameObject l_Fps = new GameObject("FPS");
		l_Fps.SetActive(false);
		l_Fps.AddComponent<ShowFPS>().fpsMeasuringDelta = 0.5f;
		l_Fps.SetActive(true);
		// At 60 frames a second, 20 frames are a third of a second, short of the 0.5 s interval,
		// so the label still reads 0. After 40 frames an interval has passed; Substring(5) drops
		// "FPS: " to parse the value.
		Host.Step(20);
		Assert.Equal("FPS: 0", Drawn("Label")[0]);
		Host.Step(20);
		Assert.Equal(60.0f, float.Parse(Drawn("Label")[0].Substring(5)), 2);

		Driver l_Driver = Driver.Start(3);
		Object.Destroy(l_Fps);
		// In scene 3 the level GUI shows the same counter once showFPS is set, reading 59.9 or 60.
		Driver.Find("LevelGUI").GetComponent<LevelGUI>().showFPS = true;
		Run(l_Driver, "wait:90");
		Assert.Contains(Drawn("Label"), l_Label => l_Label.StartsWith("FPS: 59.9") || l_Label.StartsWith("FPS: 60"));
	}

	[Fact]
	public void TheGUIManagerNumbersWindowsAndTheResourceManagerPicksFeatherMaterials()
	{
		Driver.Start(0);
		// Window ids count up from 1 with each request, and the mouse-over flag is cleared again
		// within one step.
		Assert.Equal(1, GUIManager.Instance.NewWindowID());
		Assert.Equal(2, GUIManager.Instance.NewWindowID());
		GUIManager.Instance.isMouseOverGUI = true;
		Host.Step();
		Assert.False(GUIManager.Instance.isMouseOverGUI);

		// Previously collected and never collected feathers map to their own materials; a feather
		// just collected in the level has none.
		Assert.Same(ResourceManager.Instance.featherCollected, ResourceManager.Instance.GetFeatherMaterial(FeatherState.PreviouslyCollected));
		Assert.Same(ResourceManager.Instance.featherNeverCollected, ResourceManager.Instance.GetFeatherMaterial(FeatherState.NeverCollected));
		Assert.Null(ResourceManager.Instance.GetFeatherMaterial(FeatherState.JustCollectedInLevel));
	}

	[Fact]
	public void TheMathHelpersMirrorValidateAndMapRanges()
	{
		// The normal need not have unit length: (0, 2, 0) flips the y part of (1, -1, 0), while a
		// vector lying in the plane stays as it is.
		Assert.Equal(new Vector3(1, 1, 0), MathSupport.MirrorVectorAtPlaneWithNormal(new Vector3(1, -1, 0), new Vector3(0, 2, 0)));
		Assert.Equal(new Vector3(3, 0, 0), MathSupport.MirrorVectorAtPlaneWithNormal(new Vector3(3, 0, 0), Vector3.up));
		Assert.False(MathSupport.IsValidFloat(float.NaN));
		Assert.False(MathSupport.IsValidVector3(new Vector3(0, float.PositiveInfinity, 0)));
		Assert.True(MathSupport.IsValidVector3(Vector3.one));
		// 0.5 is halfway in [0, 1], so it maps halfway into [10, 20], giving 15.
		Assert.Equal(15.0f, MathSupport.LinearRangeTransformation(0.5f, 0, 1, 10, 20));
		RangeTransformation l_Transformation = new RangeTransformation(2, 4, 0, 10);
		Assert.Equal(5.0f, l_Transformation.TransformValue(3));
		// Values outside the source range are not clamped: 5 is 1.5 source lengths from 2, so it
		// maps to 15, 1.5 target lengths from 0.
		Assert.Equal(15.0f, l_Transformation.TransformValue(5));
		l_Transformation.SetSourceRange(0, 1);
		l_Transformation.SetTargetRange(-1, 1);
		Assert.Equal(0.0f, l_Transformation.TransformValue(0.5f));
		Assert.Equal(2.0f, new FloatRange(1, 3).Length);
		Assert.Equal("[1, 3]", new FloatRange(1, 3).ToString());
	}

	[Fact]
	public void TheSplineMeshAndItsPointsFollowAMapConnection()
	{
		// Stores level 1 of map 1 in slot 1 as completed before the map scene 2 starts.
		SetStatusesOpen();
		Driver l_Driver = Driver.Start(2);
		Run(l_Driver, "");
		MapConnection l_Connection = Driver.Find("Connection 1-2").GetComponent<MapConnection>();
		// With 4 segments the mesh has 5 cross sections of two vertices, 10 in all, and two
		// triangles per segment, so 4 × 2 × 3 = 24 indices. The last pair lies 0.5 apart, centred
		// on the spline's end at (4, 0, 0).
		Mesh l_Mesh = SplineMeshGenerator.SplineMesh(l_Connection.Spline, 4, 0.5f, Vector3.up);
		Assert.Equal(10, l_Mesh.vertices.Length);
		Assert.Equal(24, l_Mesh.triangles.Length);
		Assert.Equal(0.5f, Vector3.Distance(l_Mesh.vertices[8], l_Mesh.vertices[9]), 4);
		Assert.True(Vector3.Distance(0.5f * (l_Mesh.vertices[8] + l_Mesh.vertices[9]), new Vector3(4, 0, 0)) < 1e-3f);

		RaycastHit l_Hit = new RaycastHit();
		l_Hit.triangleIndex = 5;
		// With two triangles per segment, triangle 5 lies in the segment from t = 2 to t = 3, and
		// the expected t is its middle, 2.5.
		Assert.Equal(2.5f, SplineMeshGenerator.GetTAtRaycastHit(l_Connection.Spline, 4, l_Hit));

		// n steps give n + 1 points including both ends, so 4 steps from 0 to 4 give 5 points
		// ending at (4, 0, 0).
		List<Vector3> l_Points = SplineToLineMeshSupport.PointsOfSpline(l_Connection.transform, l_Connection.Spline, 0.0f, 4.0f, 4);
		Assert.Equal(5, l_Points.Count);
		Assert.True(Vector3.Distance(new Vector3(4, 0, 0), l_Points[4]) < 1e-3f);
		// The end may lie before the start: 2 steps back from 4 to 2 give 3 points, the last
		// matching the forward pass at t = 2.
		List<Vector3> l_Backward = SplineToLineMeshSupport.PointsOfSpline(l_Connection.transform, l_Connection.Spline, 4.0f, 2.0f, 2);
		Assert.Equal(3, l_Backward.Count);
		Assert.True(Vector3.Distance(l_Points[2], l_Backward[2]) < 1e-3f);
	}

	private static void SetStatusesOpen()
	{
		new LevelStatusStorage(1, 1, 1).LevelStatus = MapLocationStatusEnum.Completed;
	}
}
