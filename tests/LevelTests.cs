/*
 * Plays level scenes 3 and 4 through the Driver and checks how the egg spawns, moves, jumps and
 * animates. It also covers how cherries, feathers and check points are collected and remembered,
 * how falls restart, how finishing saves statistics, and how pause, hints, camera and fade behave.
 * Most tests start with StartLevel, feed input through Run and fake collisions with SendMessage
 * and Contact. Results are read from the HUD texts, the level managers, the stored statistics and
 * the sounds logged since a saved count.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level (scenes 3 and 4), through the example's level scenes.
/// </summary>
public class LevelTests : World
{
	/// <summary>
	/// The player's egg, or null before it has spawned.
	/// </summary>
	private static GameObject Marble()
	{
		return Driver.PlayerEgg();
	}

	private static string Hud(string a_Name)
	{
		return Driver.Find(a_Name).GetComponent<TextMesh>().text;
	}

	private static Driver StartLevel(int a_Scene)
	{
		Driver l_Driver = Driver.Start(a_Scene);
		// The 30 frames of waiting let the egg exist before the test reads it.
		Run(l_Driver, "wait:30");
		return l_Driver;
	}

	[Fact]
	public void TheLevelStartsOpaqueMakesTheMarbleAtCheckPointZeroAndFadesIn()
	{
		Driver l_Driver = Driver.Start(0);
		// Scene 3 is rebuilt by hand with level 1 and an extra level manager; the final
		// AssertNoErrors shows the duplicate raises no error.
		Host.RegisterScene(3, () =>
		{
			Scenes.BuildLevel(1);
			new GameObject("Second LevelManager").AddComponent<LevelManager>();
		});
		Application.LoadLevel(3);
		Host.Step();
		Assert.Equal(1.0f, CameraFadeManager.Instance.Alpha);
		// The level starts fully faded; the egg is still absent after these frames and appears one
		// frame later on check point 0.
		Run(l_Driver, "", "");
		Assert.Null(Marble());
		Run(l_Driver, "");
		GameObject l_Marble = Marble();
		Assert.NotNull(l_Marble);
		Assert.Equal(Driver.Find("CheckPoint 0").transform.position, l_Marble.transform.position);
		Run(l_Driver, "wait:30");
		Assert.Equal(0.0f, CameraFadeManager.Instance.Alpha);
		Assert.Equal("0 / 3", Hud("Cherries"));
		Assert.Equal("0.5", Hud("Time"));
		Vector3 l_Camera = Camera.main.transform.position;
		// The camera sits more than 5 units back on z and within 5 units of the egg on x.
		Assert.True(l_Camera.z < -5.0f && Mathf.Abs(l_Camera.x - l_Marble.transform.position.x) < 5.0f);
		AssertNoErrors();
	}

	[Fact]
	public void TheArrowsPushTheEggAndTurnItOnlyOnTheGround()
	{
		Driver l_Driver = StartLevel(3);
		Rigidbody l_Body = Marble().GetComponent<Rigidbody>();
		// Right in the air speeds the egg to the right but adds no spin.
		Run(l_Driver, "right", "right");
		Assert.True(l_Body.velocity.x > 0.0f);
		Assert.Equal(0.0f, l_Body.angularVelocity.z);

		GameObject l_Ground = new GameObject("Ground");
		Collider l_GroundCollider = l_Ground.AddComponent<BoxCollider>();
		// A contact below the egg with an upward normal counts as ground, and right then spins it
		// clockwise, a negative z angular velocity.
		Marble().SendMessage("OnCollisionStay", Contact(l_GroundCollider, Vector3.down * 0.5f, Vector3.up));
		Run(l_Driver, "right");
		Assert.True(l_Body.angularVelocity.z < 0.0f);

		float l_Spin = l_Body.angularVelocity.z;
		// A side contact with a leftward normal is not ground, so right no longer changes the
		// spin.
		Marble().SendMessage("OnCollisionStay", Contact(l_GroundCollider, Vector3.right * 0.5f, Vector3.left));
		Run(l_Driver, "", "right");
		Assert.Equal(l_Spin, l_Body.angularVelocity.z);
	}

	[Fact]
	public void JumpPressedShortlyBeforeTouchingGroundJumpsAndPushesTheGroundDown()
	{
		Driver l_Driver = StartLevel(3);
		Rigidbody l_Body = Marble().GetComponent<Rigidbody>();
		GameObject l_Platform = new GameObject("Platform");
		Collider l_PlatformCollider = l_Platform.AddComponent<BoxCollider>();
		Rigidbody l_PlatformBody = l_Platform.AddComponent<Rigidbody>();
		// Space in the air gives no jump at once.
		Run(l_Driver, "space");
		Assert.Equal(0.0f, l_Body.velocity.y);
		// Touching ground in the next frames uses the kept press. The egg jumps at sqrt(2 × 9.81)
		// ≈ 4.43, the speed that rises 1 unit under gravity 9.81, and the platform body is pushed
		// down.
		Marble().SendMessage("OnCollisionStay", Contact(l_PlatformCollider, Vector3.down * 0.5f, Vector3.up));
		Run(l_Driver, "", "");
		Assert.Equal(Mathf.Sqrt(2.0f * 9.81f), l_Body.velocity.y, 3);
		Assert.True(l_PlatformBody.velocity.y < 0.0f);

		float l_Jumped = l_Body.velocity.y;
		// A press 30 frames before touching ground is too old and gives no jump.
		Run(l_Driver, "space", "wait:30");
		Marble().SendMessage("OnCollisionStay", Contact(l_PlatformCollider, Vector3.down * 0.5f, Vector3.up));
		Run(l_Driver, "", "");
		Assert.Equal(l_Jumped, l_Body.velocity.y);
	}

	[Fact]
	public void ACherryCountsOnceAndGoesWhenItsSoundHasEnded()
	{
		Driver l_Driver = StartLevel(3);
		GameObject l_Cherry = Driver.Find("Cherry 1");
		int l_Sounds = Host.sounds.Count;
		// The first touch counts the cherry, hides it and plays its sound once.
		Run(l_Driver, "touch:Cherry_1");
		Assert.Equal("1 / 3", Hud("Cherries"));
		Assert.False(l_Cherry.GetComponent<Renderer>().enabled);
		Assert.Equal(new List<string> { "cherry" }, SoundsSince(l_Sounds));
		// A second touch counts nothing; the object stays while its sound plays and is destroyed
		// within 25 more frames.
		Run(l_Driver, "touch:Cherry_1", "wait:5");
		Assert.Equal("1 / 3", Hud("Cherries"));
		// != and == use Unity's overloaded comparison, under which a destroyed object equals null
		// although the reference remains.
		Assert.True(l_Cherry != null);
		Run(l_Driver, "wait:20");
		Assert.True(l_Cherry == null);
	}

	[Fact]
	public void AFeatherLightsItsDisplayAndGoesWhenSoundAndBurstAreOver()
	{
		Driver l_Driver = StartLevel(3);
		GameObject l_Feather = Driver.Find("Feather 1");
		FeatherGUI l_Display = Driver.Find("FeatherGUI 1").GetComponent<FeatherGUI>();
		Assert.Equal(FeatherState.PreviouslyCollected, l_Display.State);
		int l_Sounds = Host.sounds.Count;
		// Collecting feather 1 clears its entry in ActualFeathers while feather 0 keeps its own.
		Run(l_Driver, "touch:Feather_1");
		Assert.Null(LevelDataManager.Instance.ActualFeathers[1]);
		Assert.NotNull(LevelDataManager.Instance.ActualFeathers[0]);
		Assert.Equal(FeatherState.NeverCollected, l_Display.State);
		Assert.False(l_Feather.GetComponent<MeshRenderer>().enabled);
		Assert.Contains("feather", SoundsSince(l_Sounds));
		// The feather bursts into 10 particles; it outlives 40 frames and is gone by 70, when
		// sound and burst are over.
		Assert.Equal(10, l_Feather.GetComponent<ParticleEmitter>().particleCount);
		Run(l_Driver, "wait:40");
		Assert.True(l_Feather != null);
		Run(l_Driver, "wait:30");
		Assert.True(l_Feather == null);
	}

	[Fact]
	public void ACheckPointActivatesOnceAndAFallRestartsThere()
	{
		Driver l_Driver = StartLevel(3);
		int l_Sounds = Host.sounds.Count;
		// Sounds come in order: feather, cherry, then the check point's loop and activation. Check
		// point 1 becomes the index and its animation plays.
		Run(l_Driver, "touch:Feather_0", "touch:Cherry_1", "touch:CheckPoint_1");
		Assert.Equal(1, LevelDataManager.Instance.CheckPointIndex);
		Assert.Equal(new List<string> { "feather", "cherry", "check point loop", "check point activation" }, SoundsSince(l_Sounds));
		Assert.True(Driver.Find("CheckPoint 1").GetComponentInChildren<Animation>().isPlaying);
		l_Sounds = Host.sounds.Count;
		// Touching an active check point again plays nothing.
		Run(l_Driver, "touch:CheckPoint_1");
		Assert.Empty(SoundsSince(l_Sounds));

		Run(l_Driver, "left wait:60");
		float l_Time = LevelDataManager.Instance.PassedTime;
		// Dropping the egg far below makes scene 3 reload within 60 frames, with the egg on check
		// point 1.
		Marble().transform.position = new Vector3(12, -20, 0);
		Run(l_Driver, "wait:60");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(Driver.Find("CheckPoint 1").transform.position, Marble().transform.position);
		// Time keeps counting across the restart and cherries reset. The feather taken before the
		// check point stays collected and hidden, while the other stays uncollected.
		Assert.True(LevelDataManager.Instance.PassedTime > l_Time);
		Assert.Equal("0 / 3", Hud("Cherries"));
		Assert.Equal(FeatherState.JustCollectedInLevel, Driver.Find("Feather 0").GetComponent<Feather>().State);
		Assert.False(Driver.Find("Feather 0").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(FeatherState.NeverCollected, Driver.Find("Feather 1").GetComponent<Feather>().State);
		AssertNoErrors();
	}

	[Fact]
	public void AFallBeforeAnyCheckPointRestartsTheLevel()
	{
		Driver l_Driver = StartLevel(3);
		Run(l_Driver, "touch:Feather_0", "touch:Cherry_1", "left wait:60");
		// A fall before any check point restarts everything: the timer starts near zero, cherries
		// reset and feather 0 is back.
		Marble().transform.position = new Vector3(0, -20, 0);
		Run(l_Driver, "wait:40");
		Assert.Equal("0 / 3", Hud("Cherries"));
		Assert.True(LevelDataManager.Instance.PassedTime < 0.5f);
		Assert.NotNull(Driver.Find("Feather 0"));
		Assert.Equal(Driver.Find("CheckPoint 0").transform.position, Marble().transform.position);
	}

	[Fact]
	public void TheFinishSavesTheStatisticsAndLeaveLevelReturnsToTheMap()
	{
		Driver l_Driver = StartLevel(3);
		int l_Sounds = Host.sounds.Count;
		// Two cherries and feather 2 are collected, with 60 frames of waiting before the finish so
		// the best time exceeds one second.
		Run(l_Driver, "touch:Cherry_1", "touch:Cherry_2", "touch:Feather_2", "wait:60", "touch:Finish", "");
		Assert.Equal(LevelStateEnum.Finished, LevelManager.Instance.LevelState);
		Assert.Equal(new List<string> { "Try Again", "Leave Level" }, Drawn("Button"));
		Assert.Contains("finish", SoundsSince(l_Sounds));
		// The finish submits the completion and stores JustCompleted, 2 cherries and feather value
		// 4, the bit of index 2.
		Assert.Contains(Host.log, l_Line => l_Line.StartsWith("ExternalCall: kongregate.stats.submit(Completion (%), "));
		LevelStatisticsStorage l_Level = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, 1, 1);
		Assert.Equal(MapLocationStatusEnum.JustCompleted, l_Level.LevelStatus);
		Assert.Equal(2, l_Level.NumberOfCollectedCherries);
		Assert.Equal(4, l_Level.CollectedFeathers);
		float l_Best = l_Level.BestTime;
		Assert.True(l_Best > 1.0f);

		// A faster run with one cherry keeps the higher count of 2 and the feathers, but lowers
		// the best time.
		Run(l_Driver, "click:Try_Again", "wait:60", "touch:Cherry_3", "touch:Finish", "");
		l_Level = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, 1, 1);
		Assert.Equal(2, l_Level.NumberOfCollectedCherries);
		Assert.True(l_Level.BestTime < l_Best);
		Assert.Equal(4, l_Level.CollectedFeathers);

		// Leaving loads the map, scene 2, at normal time scale, and the map starts unlocking its
		// connections.
		Run(l_Driver, "click:Leave_Level", "wait:60");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.True(Driver.Find("Map").GetComponent<Map>().IsUnlockingConnections);
		AssertNoErrors();
	}

	[Fact]
	public void TheSecondLevelKeepsItsOwnFeathersAndStatistics()
	{
		LevelStatisticsStorage l_Level2 = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, 1, 2);
		// Feather 0 of level 2 is stored beforehand, so it appears there as PreviouslyCollected.
		l_Level2.CollectedFeathers = LevelStatisticsStorage.BitValueOfFeatherWithIndex(0);
		Driver l_Driver = StartLevel(3);
		Run(l_Driver, "touch:CheckPoint_1", "touch:Feather_1", "touch:Finish", "click:Leave_Level", "wait:60");
		Assert.Equal(2, Application.loadedLevel);
		// On the map, waiting, moving right and pressing return enters level 2, scene 4, which
		// starts at check point 0.
		Run(l_Driver, "wait:90", "right", "wait:120", "return", "wait:60");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(0, LevelDataManager.Instance.CheckPointIndex);
		Assert.Equal(Driver.Find("CheckPoint 0").transform.position, Marble().transform.position);
		Assert.Equal(FeatherState.PreviouslyCollected, Driver.Find("Feather 0").GetComponent<Feather>().State);
		Assert.Equal(FeatherState.NeverCollected, Driver.Find("Feather 1").GetComponent<Feather>().State);

		Run(l_Driver, "touch:CheckPoint_1", "left");
		Marble().transform.position = new Vector3(12, -20, 0);
		Run(l_Driver, "wait:60");
		Assert.Equal(1, LevelDataManager.Instance.CheckPointIndex);
		Assert.Equal(Driver.Find("CheckPoint 1").transform.position, Marble().transform.position);
		Run(l_Driver, "touch:Finish");
		// Finishing level 2 marks only level 2 JustCompleted; level 1 keeps feather value 2, the
		// bit of feather 1 from the first run.
		Assert.Equal(MapLocationStatusEnum.JustCompleted, new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, 1, 2).LevelStatus);
		Assert.Equal(2, new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, 1, 1).CollectedFeathers);
		AssertNoErrors();
	}

	[Fact]
	public void PauseStopsTheTimeAndItsMenuResumesRestartsOrLeaves()
	{
		Driver l_Driver = StartLevel(3);
		// Escape pauses: time scale 0, the pause buttons, and a timer that stays frozen.
		Run(l_Driver, "escape", "");
		Assert.Equal(0.0f, Time.timeScale);
		Assert.Equal(new List<string> { "Continue", "Restart Section", "Restart Level", "Options", "Leave Level" }, Drawn("Button"));
		float l_Time = LevelDataManager.Instance.PassedTime;
		Run(l_Driver, "wait:30");
		Assert.Equal(l_Time, LevelDataManager.Instance.PassedTime);
		// p toggles the pause off and the menu disappears; Continue also resumes.
		Run(l_Driver, "p", "");
		Assert.Equal(1.0f, Time.timeScale);
		Assert.Empty(Drawn("Button"));
		Run(l_Driver, "p", "click:Continue", "");
		Assert.Equal(LevelStateEnum.Run, LevelManager.Instance.LevelState);
		Run(l_Driver, "p", "click:Options", "");
		Assert.Equal(new List<string> { "Sound", "Music" }, Drawn("Slider"));
		// Restart Level starts over with the timer near zero.
		Run(l_Driver, "click:Back", "click:Restart_Level", "wait:40");
		Assert.Equal(LevelStateEnum.Run, LevelManager.Instance.LevelState);
		Assert.True(LevelDataManager.Instance.PassedTime < 0.5f);

		// Setting Failed shows the two end buttons; leaving from there loads the map and restores
		// time scale 1.
		LevelManager.Instance.LevelState = LevelStateEnum.Failed;
		Run(l_Driver, "");
		Assert.Equal(new List<string> { "Try Again", "Leave Level" }, Drawn("Button"));
		Run(l_Driver, "escape", "click:Leave_Level", "wait:60");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Fact]
	public void TheHintSlidesInAndOutWithItsSounds()
	{
		Driver l_Driver = StartLevel(3);
		Assert.DoesNotContain("hint: jump with space", Drawn("Box"));
		int l_Sounds = Host.sounds.Count;
		// Touching the hint slides its box in over 30 frames to x = 172 with the hint-in sound;
		// leaving slides it out with the hint-out sound until no box is drawn.
		Run(l_Driver, "touch:Hint", "wait:30");
		GUIRecord l_In = Host.gui.Find(l_Record => l_Record.kind == "Box");
		Assert.Equal(172.0f, l_In.rect.x, 1);
		Assert.Contains("hint in", SoundsSince(l_Sounds));
		Run(l_Driver, "leave:Hint", "wait:30");
		Assert.Null(Host.gui.Find(l_Record => l_Record.kind == "Box"));
		Assert.Contains("hint out", SoundsSince(l_Sounds));
	}

	[Fact]
	public void TheCameraFollowsTheTargetInsideTheBoundsAndAZoneSwapsItsFraming()
	{
		Driver l_Driver = StartLevel(3);
		CameraTarget l_Target = Marble().GetComponent<CameraTarget>();
		Marble().transform.position = new Vector3(5, 5, 0);
		// After 300 frames on the egg at (5, 5, 0), the camera has settled at x = 5, 15 units
		// back.
		Run(l_Driver, "wait:300");
		Vector3 l_Camera = Camera.main.transform.position;
		Assert.Equal(5.0f, l_Camera.x, 1);
		Assert.Equal(-15.0f, l_Camera.z, 1);

		GameObject l_Zone = new GameObject("Zone");
		SpecialCameraZone l_SpecialZone = l_Zone.AddComponent<SpecialCameraZone>();
		// Distance modifier 0.5 halves that distance: −15 × 0.5 = −7.5; leaving the zone restores
		// the default attributes at once.
		l_SpecialZone.specialCameraTargetAttributes.distanceModifier = 0.5f;
		l_Zone.SendMessage("OnTriggerEnter", Marble().GetComponent<Collider>());
		Run(l_Driver, "wait:300");
		Assert.Equal(-7.5f, Camera.main.transform.position.z, 1);
		l_Zone.SendMessage("OnTriggerExit", Marble().GetComponent<Collider>());
		Assert.Same(l_Target.defaultCameraTargetAttributes, l_Target.CurrentCameraTargetAttributes);

		Marble().transform.position = new Vector3(100, 5, 0);
		// At x = 100 the camera stays below 30, held inside the level's bounds.
		Run(l_Driver, "wait:300");
		Assert.True(Camera.main.transform.position.x < 30.0f);
	}

	[Fact]
	public void TheFadeRunsInRealTimeWhilePaused()
	{
		Driver l_Driver = StartLevel(3);
		Run(l_Driver, "escape");
		// The fade still completes within 30 frames at time scale 0, so it runs on real time.
		CameraFadeManager.Instance.FadeOut();
		Run(l_Driver, "wait:30");
		Assert.Equal(1.0f, CameraFadeManager.Instance.Alpha);
	}

	[Fact]
	public void TheIdleEggAnimatesAndAfterTheFinishHoldsStillUntilItLands()
	{
		Driver l_Driver = StartLevel(3);
		EggAnimation l_Animation = Marble().GetComponentInChildren<EggAnimation>();
		// The idle animation stays off while the egg moves, starts once the egg has rested 200
		// frames, and left stops it.
		Run(l_Driver, "right", "wait:200");
		Assert.False(l_Animation.IsAnimating);
		Marble().GetComponent<Rigidbody>().velocity = Vector3.zero;
		Run(l_Driver, "wait:200");
		Assert.True(l_Animation.IsAnimating);
		Run(l_Driver, "left");
		Assert.False(l_Animation.IsAnimating);

		LevelEgg l_Egg = Marble().GetComponent<LevelEgg>();
		l_Egg.enabled = false;
		l_Egg.enabled = true;
		// After the finish the horizontal part of (3, 2, 0) is removed and the vertical part kept,
		// and the egg stays still until a ground contact lets it animate.
		Marble().GetComponent<Rigidbody>().velocity = new Vector3(3, 2, 0);
		Run(l_Driver, "touch:Finish", "wait:60");
		Assert.Equal(new Vector3(0, 2, 0), Marble().GetComponent<Rigidbody>().velocity);
		Assert.False(l_Animation.IsAnimating);
		GameObject l_Ground = new GameObject("Ground");
		Marble().SendMessage("OnCollisionStay", Contact(l_Ground.AddComponent<BoxCollider>(), Vector3.down * 0.5f, Vector3.up));
		Run(l_Driver, "wait:60");
		Assert.True(l_Animation.IsAnimating);
	}
}
