/*
 * Tests place mechanism and helper components on new objects in a running level scene (scene 3)
 * and check what they do, driving them with scripted input, touch and leave commands, physics
 * callbacks sent through SendMessage, and mechanism switch messages. The class registers itself as
 * a listener for mechanism switch messages once the level is running and keeps a copy of each
 * message, so LastState can report the latest on or off state per mechanism index. Objects are
 * built inactive through Place and activated only once configured, so each component starts with
 * the test's settings.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Mechanisms and level-building helpers, in a level scene of the example with the pieces added as a level
/// designer would place them; contacts and joint breaks come from the test.
/// </summary>
public class MechanismTests : World, IMessageListener<MechanismSwitchMessage>
{
	/// <summary>
	/// Every mechanism switch message received since StartLevel registered this object, in arrival
	/// order.
	/// </summary>
	private List<MechanismSwitchMessage> m_Messages = new List<MechanismSwitchMessage>();

	/// <summary>
	/// Senders may reuse one message object and change it between sends, as the hinge test here
	/// does, so a copy keeps each recorded state fixed.
	/// </summary>
	void IMessageListener<MechanismSwitchMessage>.OnReceiveMessage(MechanismSwitchMessage a_Message)
	{
		MechanismSwitchMessage l_Copy = new MechanismSwitchMessage();
		l_Copy.mechanismIndex = a_Message.mechanismIndex;
		l_Copy.isOn = a_Message.isOn;
		m_Messages.Add(l_Copy);
	}

	/// <summary>
	/// The last recorded isOn for the given mechanism index.
	/// </summary>
	private bool LastState(int a_Index)
	{
		return m_Messages.FindLast(l_Message => l_Message.mechanismIndex == a_Index).isOn;
	}

	private Driver StartLevel()
	{
		// Registration comes after the first 30 frames, so the record holds only messages sent
		// from then on, including those of components placed by the test.
		Driver l_Driver = Driver.Start(3);
		Run(l_Driver, "wait:30");
		MessageManager.mechanismSwitchMessage.Register(this);
		return l_Driver;
	}

	/// <summary>
	/// A new inactive object; the caller adds its parts and activates it.
	/// </summary>
	private static GameObject Place(string a_Name)
	{
		// Unity runs Awake and OnEnable only once the object is activated, so components added now
		// can be configured first.
		GameObject l_GameObject = new GameObject(a_Name);
		l_GameObject.SetActive(false);
		return l_GameObject;
	}

	[Fact]
	public void ASwitchTogglesWithDownWhileTheEggIsInsideAndATimedOneSwitchesOffByItself()
	{
		Driver l_Driver = StartLevel();
		GameObject l_Switch = Place("Switch");
		l_Switch.AddComponent<BoxCollider>().isTrigger = true;
		l_Switch.AddComponent<MechanismSwitch>().mechanismIndex = 4;
		l_Switch.SetActive(true);
		GameObject l_Timed = Place("Timed");
		MechanismSwitch l_TimedSwitch = l_Timed.AddComponent<MechanismSwitch>();
		l_TimedSwitch.mechanismIndex = 5;
		l_TimedSwitch.hasTimer = true;
		l_TimedSwitch.timerDuration = 1.0f;
		l_Timed.SetActive(true);

		// The egg is not inside the switch yet, so "down" leaves index 4 off.
		Run(l_Driver, "down wait:1");
		Assert.False(LastState(4));
		// Inside the trigger each "down" toggles the switch: on, then off again.
		Run(l_Driver, "touch:Switch", "down wait:1");
		Assert.True(LastState(4));
		Run(l_Driver, "down wait:1");
		Assert.False(LastState(4));
		// After leaving the trigger, "down" has no effect and the switch stays off.
		Run(l_Driver, "leave:Switch", "down wait:1");
		Assert.False(LastState(4));

		// The timed switch is on after a second press and 40 more frames, then off 25 frames later
		// with no further input.
		Run(l_Driver, "touch:Timed", "down", "wait:30", "down", "wait:40");
		Assert.True(LastState(5));
		Run(l_Driver, "wait:25");
		Assert.False(LastState(5));
	}

	[Fact]
	public void ALeverSwitchFollowsItsRotationAndItsSpringFollowsItsState()
	{
		Driver l_Driver = StartLevel();
		GameObject l_Lever = Place("LeverSwitch");
		HingeJoint l_Hinge = l_Lever.AddComponent<HingeJoint>();
		LeverSwitch l_LeverSwitch = l_Lever.AddComponent<LeverSwitch>();
		l_LeverSwitch.mechanismIndex = 2;
		l_LeverSwitch.onOffSound = Scenes.Clip("lever", 0.2f);
		l_LeverSwitch.hasTimer = true;
		l_LeverSwitch.timerDuration = 1.0f;
		l_Lever.SetActive(true);
		int l_Sounds = Host.sounds.Count;
		// On activation the LeverSwitch configures its own hinge: limits of -30 to 30, spring
		// strength 3, rotation to 30 and spring target 30 for the on state, with no sound for this
		// first state.
		Run(l_Driver, "");
		Assert.True(l_Hinge.useLimits && l_Hinge.useSpring);
		Assert.Equal(-30.0f, l_Hinge.limits.min);
		Assert.Equal(30.0f, l_Hinge.limits.max);
		Assert.Equal(3.0f, l_Hinge.spring.spring);
		Assert.Equal(30.0f, l_Lever.transform.localEulerAngles.z, 3);
		Assert.Equal(30.0f, l_Hinge.spring.targetPosition);
		Assert.True(LastState(2));
		Assert.Empty(SoundsSince(l_Sounds));

		Run(l_Driver, "wait:40");
		// Turning the lever to a negative angle switches it off; the spring target follows to -30
		// and the lever sound plays once.
		l_Lever.transform.localRotation = Quaternion.Euler(0, 0, -20);
		Run(l_Driver, "");
		Assert.False(LastState(2));
		Assert.Equal(-30.0f, l_Hinge.spring.targetPosition);
		Assert.Equal(new List<string> { "lever" }, SoundsSince(l_Sounds));

		l_Lever.transform.localRotation = Quaternion.Euler(0, 0, 20);
		// Turned back to a positive angle it switches on again; its 1-second timer then switches
		// it off and turns it to -30.
		Run(l_Driver, "wait:30");
		Assert.True(LastState(2));
		Assert.Equal(30.0f, l_Hinge.spring.targetPosition);
		Run(l_Driver, "wait:40");
		Assert.False(LastState(2));
		// localEulerAngles reports angles in 0 to 360, so -30 reads as 330.
		Assert.Equal(330.0f, l_Lever.transform.localEulerAngles.z, 3);
		Assert.Equal(-30.0f, l_Hinge.spring.targetPosition);
		// Three lever sounds in total: off, on, and the off caused by the timer.
		Assert.Equal(new List<string> { "lever", "lever", "lever" }, SoundsSince(l_Sounds));
	}

	[Fact]
	public void ALeverStartsOnItsSideAndItsStateFollowsItsRotation()
	{
		Driver l_Driver = StartLevel();
		GameObject l_LeverObject = Place("Lever");
		Lever l_Lever = l_LeverObject.AddComponent<Lever>();
		l_Lever.isOnAtStart = false;
		l_LeverObject.SetActive(true);
		Run(l_Driver, "");
		// The Lever adds its own HingeJoint, since the test adds none.
		HingeJoint l_Hinge = l_LeverObject.GetComponent<HingeJoint>();
		Assert.Equal(Vector3.forward, l_Hinge.axis);
		// Off at start means a rotation and spring target of 45; a negative angle means on, the
		// opposite sign of LeverSwitch.
		Assert.Equal(45.0f, l_LeverObject.transform.localEulerAngles.z, 3);
		Assert.False(l_Lever.IsOn);
		Assert.Equal(45.0f, l_Hinge.spring.targetPosition);
		l_LeverObject.transform.localRotation = Quaternion.Euler(0, 0, -10);
		Run(l_Driver, "");
		Assert.True(l_Lever.IsOn);
		Assert.Equal(-45.0f, l_Hinge.spring.targetPosition);
	}

	[Fact]
	public void AHingeMechanismRunsItsMotorOrMovesItsSpringTargetForItsIndexOnly()
	{
		Driver l_Driver = StartLevel();
		GameObject l_Motor = Place("Motor");
		// The motor object starts turned 40 degrees; when switched off its spring holds that
		// angle.
		l_Motor.transform.localRotation = Quaternion.Euler(0, 0, 40);
		HingeJoint l_MotorHinge = l_Motor.AddComponent<HingeJoint>();
		l_Motor.AddComponent<HingeMechanism>().mechanismIndex = 1;
		l_Motor.SetActive(true);
		GameObject l_Door = Place("Door");
		HingeJoint l_DoorHinge = l_Door.AddComponent<HingeJoint>();
		HingeMechanism l_DoorMechanism = l_Door.AddComponent<HingeMechanism>();
		l_DoorMechanism.mechanismIndex = 2;
		l_DoorMechanism.hingeMechanismControl = HingeMechanismContolEnum.SpringTargets;
		l_Door.SetActive(true);
		Run(l_Driver, "");

		MechanismSwitchMessage l_Message = new MechanismSwitchMessage();
		l_Message.mechanismIndex = 1;
		l_Message.isOn = true;
		// SendMessage delivers the message at once, so the assertions follow with no frame run.
		// Index 1 turns on only the motor hinge; the door with index 2 is left as it was.
		MessageManager.mechanismSwitchMessage.SendMessage(l_Message);
		Assert.True(l_MotorHinge.useMotor);
		Assert.False(l_MotorHinge.useSpring);
		Assert.False(l_DoorHinge.useSpring);
		l_Message.isOn = false;
		MessageManager.mechanismSwitchMessage.SendMessage(l_Message);
		Assert.False(l_MotorHinge.useMotor);
		Assert.True(l_MotorHinge.useSpring);
		// Switched off, the motor hinge drops its motor and springs back to its starting angle of
		// 40.
		Assert.Equal(40.0f, l_MotorHinge.spring.targetPosition, 3);

		l_Message.mechanismIndex = 2;
		l_Message.isOn = true;
		MessageManager.mechanismSwitchMessage.SendMessage(l_Message);
		// A SpringTargets hinge moves its spring target instead: 90 when on, 0 when off.
		Assert.True(l_DoorHinge.useSpring);
		Assert.Equal(90.0f, l_DoorHinge.spring.targetPosition);
		l_Message.isOn = false;
		MessageManager.mechanismSwitchMessage.SendMessage(l_Message);
		Assert.Equal(0.0f, l_DoorHinge.spring.targetPosition);
		Assert.False(l_MotorHinge.useMotor);
	}

	[Fact]
	public void ABrokenKarussellJointFreesAllButZAndADestructableObjectBreaksOnAHardImpact()
	{
		Driver l_Driver = StartLevel();
		GameObject l_Karussell = Place("Karussell");
		ConfigurableJoint l_Joint = l_Karussell.AddComponent<ConfigurableJoint>();
		l_Joint.xMotion = ConfigurableJointMotion.Locked;
		l_Joint.angularZMotion = ConfigurableJointMotion.Locked;
		l_Karussell.AddComponent<KarusselPlattform>().breakSound = Scenes.Clip("break", 0.5f);
		l_Karussell.SetActive(true);
		GameObject l_Crate = Place("Crate");
		l_Crate.AddComponent<DestructableObject>();
		l_Crate.SetActive(true);
		Run(l_Driver, "");

		int l_Sounds = Host.sounds.Count;
		// A joint break is simulated with a break force of 100; the platform frees the locked x
		// motion and angular z rotation, keeps z motion locked and plays its break sound.
		l_Karussell.SendMessage("OnJointBreak", 100.0f);
		Assert.Equal(ConfigurableJointMotion.Free, l_Joint.xMotion);
		Assert.Equal(ConfigurableJointMotion.Free, l_Joint.angularZMotion);
		Assert.Equal(ConfigurableJointMotion.Locked, l_Joint.zMotion);
		Assert.Equal(new List<string> { "break" }, SoundsSince(l_Sounds));

		// An impact of magnitude 5 leaves the crate in place; (5, 3, 0), about 5.83, destroys it.
		// Unity destroys objects at the end of a frame, hence the Run before each check, and its
		// == null is true for destroyed objects.
		Collision l_Soft = new Collision();
		l_Soft.impactForceSum = new Vector3(5, 0, 0);
		l_Crate.SendMessage("OnCollisionEnter", l_Soft);
		Run(l_Driver, "");
		Assert.True(l_Crate != null);
		Collision l_Hard = new Collision();
		l_Hard.impactForceSum = new Vector3(5, 3, 0);
		l_Crate.SendMessage("OnCollisionStay", l_Hard);
		Run(l_Driver, "");
		Assert.True(l_Crate == null);
	}

	[Fact]
	public void TheJointLockersShareOneJointAndTheSmallHelpersDoTheirOneThing()
	{
		Driver l_Driver = StartLevel();
		GameObject l_Body = Place("Body");
		l_Body.AddComponent<Rigidbody>();
		l_Body.AddComponent<LockAxisMotion>().axis = AxisEnum.z;
		l_Body.AddComponent<LockAxisRotation>().axis = AxisEnum.x;
		l_Body.AddComponent<SetCenterOfMass>().centerOfMass = new Vector3(0, -1, 0);
		l_Body.AddComponent<PreventRotation>();
		GameObject l_Parent = new GameObject("Parent");
		l_Parent.transform.position = new Vector3(10, 0, 0);
		l_Body.AddComponent<MakeChildOf>().runtimeParent = l_Parent.transform;
		l_Body.transform.position = new Vector3(1, 2, 3);
		l_Body.layer = 5;
		GameObject l_Child = new GameObject("Child");
		l_Child.transform.parent = l_Body.transform;
		new GameObject("Grandchild").transform.parent = l_Child.transform;
		l_Body.AddComponent<ApplyLayerToChildren>();
		GameObject l_Animated = Place("Animated");
		l_Animated.AddComponent<Animation>().clip = new AnimationClip();
		l_Animated.GetComponent<Animation>().clip.length = 1.0f;
		l_Animated.GetComponent<Animation>().playAutomatically = false;
		l_Animated.AddComponent<DummyPlayAnimation>();
		l_Body.SetActive(true);
		l_Animated.SetActive(true);
		Run(l_Driver, "");

		// LockAxisMotion and LockAxisRotation share one ConfigurableJoint, set in world space: z
		// motion and x rotation locked, x motion free.
		ConfigurableJoint[] l_Joints = l_Body.GetComponents<ConfigurableJoint>();
		Assert.Single(l_Joints);
		Assert.Equal(ConfigurableJointMotion.Locked, l_Joints[0].zMotion);
		Assert.Equal(ConfigurableJointMotion.Free, l_Joints[0].xMotion);
		Assert.Equal(ConfigurableJointMotion.Locked, l_Joints[0].angularXMotion);
		Assert.True(l_Joints[0].configuredInWorldSpace);
		Assert.Equal(new Vector3(0, -1, 0), l_Body.GetComponent<Rigidbody>().centerOfMass);
		// MakeChildOf reparents the body at runtime and keeps its world position of (1, 2, 3).
		Assert.Same(l_Parent.transform, l_Body.transform.parent);
		Assert.Equal(new Vector3(1, 2, 3), l_Body.transform.position);
		// ApplyLayerToChildren copies layer 5 down the whole hierarchy, grandchild included.
		Assert.Equal(5, Driver.Find("Grandchild").layer);
		// DummyPlayAnimation starts the clip even though playAutomatically is off.
		Assert.True(l_Animated.GetComponent<Animation>().isPlaying);

		// Rotating the parent 90 degrees about y would turn the child; PreventRotation keeps its
		// world rotation at identity.
		l_Parent.transform.rotation = Quaternion.Euler(0, 90, 0);
		Run(l_Driver, "");
		Assert.Equal(Quaternion.identity, l_Body.transform.rotation);
	}

	[Fact]
	public void StaticCollidersIgnoreDynamicOnesAndTouchingGroundBoxesMerge()
	{
		Driver l_Driver = StartLevel();
		GameObject l_Machine = Place("Machine");
		l_Machine.AddComponent<BoxCollider>();
		GameObject l_Static = new GameObject("Static");
		l_Static.transform.parent = l_Machine.transform;
		l_Static.AddComponent<Rigidbody>();
		Collider l_StaticCollider = l_Static.AddComponent<SphereCollider>();
		l_Machine.AddComponent<StaticDynamicColliderIgnorance>();

		// Three unit boxes scaled to width 2 at x = 0, 2 and 5 span -1 to 1, 1 to 3 and 4 to 6;
		// the first two touch and merge into one box of width 4 centred at x = 1, while the third
		// stays separate, leaving two.
		for (int i = 0; i < 3; ++i)
		{
			GameObject l_Box = new GameObject("GroundCollider");
			l_Box.AddComponent<BoxCollider>();
			l_Box.transform.position = new Vector3(i == 2 ? 5 : i * 2, 0, 0);
			l_Box.transform.localScale = new Vector3(2, 1, 1);
		}
		GameObject l_Combiner = Place("Combiner");
		l_Combiner.AddComponent<StaticBoxColliderCombiner>();
		l_Machine.SetActive(true);
		l_Combiner.SetActive(true);
		Run(l_Driver, "", "");

		Assert.True(Physics.GetIgnoreCollision(l_StaticCollider, l_Machine.GetComponent<Collider>()));
		// Ignoring is set only between the machine's collider and its child's dynamic collider,
		// not between a collider and itself.
		Assert.False(Physics.GetIgnoreCollision(l_StaticCollider, l_StaticCollider));
		List<Transform> l_Boxes = new List<Transform>();
		foreach (BoxCollider l_Box in Object.FindObjectsOfType(typeof(BoxCollider)))
		{
			if (l_Box.name == "GroundCollider")
			{
				l_Boxes.Add(l_Box.transform);
			}
		}
		Assert.Equal(2, l_Boxes.Count);
		Transform l_Merged = l_Boxes.Find(l_Box => l_Box.localScale.x == 4.0f);
		Assert.Equal(new Vector3(1, 0, 0), l_Merged.position);
	}

	[Fact]
	public void ATriggerRecorderRemembersTheTriggersItsCollidersAreIn()
	{
		Driver l_Driver = StartLevel();
		GameObject l_Recorder = Place("Recorder");
		l_Recorder.AddComponent<SphereCollider>();
		GameObject l_Part = new GameObject("Part");
		l_Part.transform.parent = l_Recorder.transform;
		l_Part.AddComponent<BoxCollider>();
		TriggerRecorder l_TriggerRecorder = l_Recorder.AddComponent<TriggerRecorder>();
		l_TriggerRecorder.ignoreLayers.Add(3);
		l_Recorder.SetActive(true);
		Run(l_Driver, "");
		Collider l_Zone = new GameObject("Zone").AddComponent<BoxCollider>();
		Collider l_Ignored = new GameObject("Ignored").AddComponent<BoxCollider>();
		l_Ignored.gameObject.layer = 3;

		// The child and the recorder itself both enter the zone, yet the zone is listed once; the
		// collider on layer 3 is not recorded, since that layer is in ignoreLayers.
		l_Part.SendMessage("OnTriggerEnter", l_Zone);
		l_Recorder.SendMessage("OnTriggerEnter", l_Zone);
		l_Part.SendMessage("OnTriggerEnter", l_Ignored);
		Assert.Equal(new List<Collider> { l_Zone }, l_TriggerRecorder.EnteredTriggers);
		// A single exit from the child removes the zone, even though two colliders entered it.
		l_Part.SendMessage("OnTriggerExit", l_Zone);
		Assert.Empty(l_TriggerRecorder.EnteredTriggers);
	}

	[Fact]
	public void TheEggNormalsOnTheSpherePointOutward()
	{
		Driver l_Driver = StartLevel();
		Mesh l_Mesh = new Mesh();
		Vector3 l_Origin = new Vector3(0, 2, 0);
		// Every vertex but index 3 lies at distance 1 from the origin; vertex 3 is only 0.5 away
		// and belongs to the second triangle only.
		l_Mesh.vertices = new Vector3[] { l_Origin + Vector3.right, l_Origin + Vector3.up, l_Origin + Vector3.forward, l_Origin + new Vector3(0, 0, 0.5f), l_Origin + Vector3.left };
		l_Mesh.triangles = new int[] { 0, 1, 2, 1, 3, 4 };
		l_Mesh.normals = new Vector3[] { Vector3.down, Vector3.down, Vector3.down, Vector3.down, Vector3.down };
		GameObject l_Egg = Place("Egg Mesh");
		l_Egg.AddComponent<SkinnedMeshRenderer>().sharedMesh = l_Mesh;
		l_Egg.AddComponent<EggNormalCalculator>().origin = l_Origin;
		l_Egg.SetActive(true);
		Run(l_Driver, "");
		// Vertices 0 and 2, which belong only to the first triangle, get the outward direction
		// from the origin; vertices 1 and 4, which share the second triangle with vertex 3, keep
		// the down normal they were given.
		Assert.Equal(Vector3.right, l_Mesh.normals[0]);
		Assert.Equal(Vector3.forward, l_Mesh.normals[2]);
		Assert.Equal(Vector3.down, l_Mesh.normals[1]);
		Assert.Equal(Vector3.down, l_Mesh.normals[4]);
	}

	[Fact]
	public void TheEggActivatorKeepsOnlyTheEggOfItsMode()
	{
		Driver l_Driver = StartLevel();
		// The same egg object carries both behaviours; the level scene enables LevelEgg and the
		// map scene enables MapEgg.
		GameObject l_Marble = Driver.PlayerEgg();
		Assert.True(l_Marble.GetComponent<LevelEgg>().enabled);
		Assert.False(l_Marble.GetComponent<MapEgg>().enabled);
		Application.LoadLevel(2);
		Run(l_Driver, "");
		GameObject l_Egg = Driver.Find("Egg");
		Assert.False(l_Egg.GetComponent<LevelEgg>().enabled);
		Assert.True(l_Egg.GetComponent<MapEgg>().enabled);
	}
}
