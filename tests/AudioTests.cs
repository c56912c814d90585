/*
 * Tests the audio code: the volume manager's totals and change messages, volume controllers, the
 * mute switch, music switching between scenes, and the sounds a marble or a spinning wheel makes.
 * Some tests drive the example's scenes through a Driver with scripted inputs and waits; others
 * build objects by hand and advance frames with Host.Step. The class also listens for
 * AudioVolumeChangedMessage, so m_Messages counts every change the manager announces. Host.sounds
 * records each sound played, and SoundsSince reads only the entries after a saved count.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Volumes, mute, music and the sounds of things, through the example's scenes or scenes built the same way.
/// </summary>
public class AudioTests : World, IMessageListener<AudioVolumeChangedMessage>
{
	/// <summary>
	/// Count of AudioVolumeChangedMessage deliveries, read only by the volume manager test after it
	/// registers this listener.
	/// </summary>
	private int m_Messages;

	void IMessageListener<AudioVolumeChangedMessage>.OnReceiveMessage(AudioVolumeChangedMessage a_Message)
	{
		m_Messages++;
	}

	[Fact]
	public void TheVolumeManagerSendsAMessageOnlyOnARealChangeAndTotalsTheVolumes()
	{
		// Registered before the manager exists, so the message sent when the start values take
		// effect is counted too.
		MessageManager.audioVolumeChangedMessage.Register(this);
		GameObject l_Manager = new GameObject("Volumes");
		// The object stays inactive while the start values are set, so they are already in place
		// when SetActive(true) brings the manager to life.
		l_Manager.SetActive(false);
		AudioVolumeManager l_Volumes = l_Manager.AddComponent<AudioVolumeManager>();
		l_Volumes.startVolume = 0.8f;
		l_Volumes.startSoundVolume = 0.5f;
		l_Volumes.startMusicVolume = 0.25f;
		l_Manager.SetActive(true);
		Host.Step();
		Assert.Equal(1, m_Messages);
		// Totals multiply the master volume by each channel: 0.8 × 0.5 = 0.4 for sound, 0.8 × 0.25
		// = 0.2 for music.
		Assert.Equal(0.4f, l_Volumes.TotalSoundVolume, 5);
		Assert.Equal(0.2f, l_Volumes.TotalMusicVolume, 5);

		// Each of these three lines writes the value the manager already holds, so the count must
		// stay at 1.
		l_Volumes.Volume = 0.8f;
		l_Volumes.SoundVolume = 0.5f;
		l_Volumes.IsMuted = false;
		Assert.Equal(1, m_Messages);
		l_Volumes.IsSoundMuted = true;
		Assert.Equal(0.0f, l_Volumes.TotalSoundVolume);
		Assert.Equal(0.2f, l_Volumes.TotalMusicVolume, 5);
		l_Volumes.IsMusicMuted = true;
		l_Volumes.IsSoundMuted = false;
		Assert.Equal(0.0f, l_Volumes.TotalMusicVolume);
		l_Volumes.IsMuted = true;
		Assert.Equal(0.0f, l_Volumes.TotalSoundVolume);
		l_Volumes.MusicVolume = 1.0f;
		// Five real changes follow the first message (sound mute on, music mute on, sound mute
		// off, master mute on, music volume 1.0), which gives 1 + 5 = 6.
		Assert.Equal(6, m_Messages);
	}

	[Fact]
	public void AVolumeControllerScalesItsSourceByTheSoundOrMusicVolumeWhileEnabled()
	{
		// Scene 0 runs for 60 frames, so the music and menu sources exist before they are read.
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:60");
		AudioSource l_Music = MusicManager.Instance.GetComponent<AudioSource>();
		AudioSource l_Menu = ((MenuManager)Object.FindObjectOfType(typeof(MenuManager))).GetComponent<AudioSource>();
		AbstractAudioVolumeManager.Instance.MusicVolume = 0.5f;
		AbstractAudioVolumeManager.Instance.SoundVolume = 0.25f;
		Assert.Equal(0.5f, l_Music.volume);
		Assert.Equal(0.25f, l_Menu.volume);

		l_Menu.GetComponent<AudioVolumeController>().enabled = false;
		AbstractAudioVolumeManager.Instance.Volume = 0.5f;
		// Halving the master volume halves the music to 0.5 × 0.5 = 0.25, while the menu source
		// keeps 0.25 because its controller is disabled.
		Assert.Equal(0.25f, l_Music.volume);
		Assert.Equal(0.25f, l_Menu.volume);
		l_Menu.GetComponent<AudioVolumeController>().Volume = 0.5f;
		// Setting the controller's own Volume updates the source even though it is disabled: 0.5 ×
		// 0.5 master × 0.25 sound = 0.0625.
		Assert.Equal(0.0625f, l_Menu.volume);
	}

	[Fact]
	public void TheSoundSwitchFlipsMuteOnMOrAClickOnItsOwnCollider()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "wait:5");
		GameObject l_Switch = new GameObject("Sound Switch");
		l_Switch.SetActive(false);
		l_Switch.transform.position = new Vector3(0, 0, 0);
		l_Switch.AddComponent<SphereCollider>();
		l_Switch.AddComponent<MeshRenderer>();
		GUISoundOnOff l_SoundOnOff = l_Switch.AddComponent<GUISoundOnOff>();
		l_SoundOnOff.usedCamera = Camera.main;
		// Layer mask 1 selects layer 0, where the new objects lie.
		l_SoundOnOff.layers = 1;
		l_SoundOnOff.soundOnMaterial = new Material();
		l_SoundOnOff.soundOffMaterial = new Material();
		GameObject l_Child = new GameObject("Child");
		// The child carries a collider of its own, 3 units above the switch, and a click on it
		// must not toggle mute.
		l_Child.transform.parent = l_Switch.transform;
		l_Child.transform.localPosition = new Vector3(0, 3, 0);
		l_Child.AddComponent<SphereCollider>();
		l_Switch.SetActive(true);
		// The switch sits at the world origin, and the test expects the screen centre to hit it.
		string l_Center = "mouse:" + (Screen.width / 2) + "," + (Screen.height / 2);
		Vector3 l_ChildViewport = Camera.main.WorldToViewportPoint(l_Child.transform.position);
		// Viewport coordinates run 0..1, so multiplying by the screen size in pixels gives the
		// mouse position over the child.
		string l_OnChild = "mouse:" + (l_ChildViewport.x * Screen.width) + "," + (l_ChildViewport.y * Screen.height);

		Run(l_Driver, "");
		// With no input the switch shows the material for sound on.
		Assert.Same(l_SoundOnOff.soundOnMaterial, l_Switch.GetComponent<MeshRenderer>().sharedMaterial);
		Run(l_Driver, "m");
		Assert.True(AbstractAudioVolumeManager.Instance.IsMuted);
		Assert.Same(l_SoundOnOff.soundOffMaterial, l_Switch.GetComponent<MeshRenderer>().sharedMaterial);
		Run(l_Driver, l_Center + " mouse_0");
		Assert.False(AbstractAudioVolumeManager.Instance.IsMuted);
		Run(l_Driver, "", l_OnChild + " mouse_0");
		Assert.False(AbstractAudioVolumeManager.Instance.IsMuted);
	}

	[Fact]
	public void TheMusicSwitchesOnlyWhenTheKindOfSceneChanges()
	{
		Driver l_Driver = Driver.Start(0);
		Run(l_Driver, "");
		AudioSource l_Music = MusicManager.Instance.GetComponent<AudioSource>();
		// No music is assigned in the first frame; the menu music arrives within 30 frames.
		Assert.Null(l_Music.clip);
		Run(l_Driver, "wait:30");
		Assert.Equal("menu music", l_Music.clip.name);
		Run(l_Driver, "wait:3660");
		// Still playing after 3660 more frames.
		Assert.True(l_Music.isPlaying);

		int l_Sounds = Host.sounds.Count;
		Run(l_Driver, "click:Start", "wait:60");
		Assert.Equal(2, Application.loadedLevel);
		// From the menu into level 2, no clip with "music" in its name starts, so the menu music
		// carries on and is not restarted.
		Assert.Empty(SoundsSince(l_Sounds).FindAll(l_Clip => l_Clip.Contains("music")));

		List<float> l_Volumes = new List<float>();
		Run(l_Driver, "return");
		// Records the master volume on each of 12 frames after "return"; the asserts require it to
		// hit 0 and to end back at 1.
		for (int i = 0; i < 12; ++i)
		{
			Run(l_Driver, "");
			l_Volumes.Add(AbstractAudioVolumeManager.Instance.Volume);
		}
		Assert.Contains(0.0f, l_Volumes);
		Assert.Equal(1.0f, l_Volumes[l_Volumes.Count - 1]);
		Assert.False(l_Music.isPlaying);
		Run(l_Driver, "wait:40");
		// After the dip the music has stopped; 40 frames later a level song is playing.
		Assert.StartsWith("level song", l_Music.clip.name);
		Assert.True(l_Music.isPlaying);
		AudioClip l_Song = l_Music.clip;

		LevelManager.Instance.LevelState = LevelStateEnum.Paused;
		Run(l_Driver, "click:Restart_Level", "wait:60");
		// Restarting the level keeps the same song playing.
		Assert.Same(l_Song, l_Music.clip);
		Assert.True(l_Music.isPlaying);
	}

	[Fact]
	public void PhysicalSoundsPlayForImpactsRollingAndSpinning()
	{
		Driver l_Driver = Driver.Start(3);
		Run(l_Driver, "wait:30", "right");
		GameObject l_Marble = Driver.PlayerEgg();
		AudioSource l_Bump = Driver.Find("Colliding Sound Source").GetComponent<AudioSource>();
		AudioSource l_Rolling = Driver.Find("Rolling Sound Source").GetComponent<AudioSource>();
		GameObject l_Wall = new GameObject("Wall");
		l_Wall.AddComponent<BoxCollider>();

		int l_Sounds = Host.sounds.Count;
		// Arguments, as used here: the wall's collider, the contact point, the normal and the
		// relative velocity. Moving at 5.5 into the wall plays one "bump" one-shot.
		l_Marble.SendMessage("OnCollisionEnter", Contact(l_Wall.GetComponent<Collider>(), new Vector3(0.5f, 0, 0), Vector3.left, new Vector3(-5.5f, 0, 0)));
		Run(l_Driver, "");
		PlayedSound l_Hit = Host.sounds[l_Sounds];
		Assert.Equal("bump", l_Hit.clip.name);
		Assert.True(l_Hit.oneShot);
		Assert.Equal(1.0f, l_Hit.pitch, 3);
		Assert.Equal(0.6f, l_Bump.volume, 3);

		l_Sounds = Host.sounds.Count;
		l_Marble.SendMessage("OnCollisionStay", Contact(l_Wall.GetComponent<Collider>(), new Vector3(0.5f, 0, 0), Vector3.left, Vector3.zero));
		// Contact messages sent straight after a stay, even a fast one, play no sound.
		l_Marble.SendMessage("OnCollisionEnter", Contact(l_Wall.GetComponent<Collider>(), new Vector3(0.5f, 0.05f, 0), Vector3.left, new Vector3(-5.5f, 0, 0)));
		Run(l_Driver, "");
		Assert.Empty(SoundsSince(l_Sounds));
		// A slow impact at 0.5 plays no bump either.
		l_Marble.SendMessage("OnCollisionEnter", Contact(l_Wall.GetComponent<Collider>(), new Vector3(0.5f, 0, 0), Vector3.left, new Vector3(-0.5f, 0, 0)));
		Run(l_Driver, "");
		Assert.Empty(SoundsSince(l_Sounds));

		// Contact below the marble with an upward normal counts as rolling and starts the rolling
		// loop.
		l_Marble.SendMessage("OnCollisionStay", Contact(l_Wall.GetComponent<Collider>(), new Vector3(0, -0.5f, 0), Vector3.up, new Vector3(0.1f, 0, 0)));
		Run(l_Driver, "");
		Assert.True(l_Rolling.isPlaying);
		Assert.Equal(0.5f + 0.09f / 0.19f, l_Rolling.pitch, 3);
		float l_Volume = l_Rolling.volume;
		Run(l_Driver, "");
		// With no fresh contact, the rolling volume halves on each frame and has stopped 10 frames
		// later.
		Assert.Equal(0.5f * l_Volume, l_Rolling.volume, 4);
		Run(l_Driver, "wait:10");
		Assert.False(l_Rolling.isPlaying);

		l_Marble.SendMessage("OnCollisionStay", Contact(l_Wall.GetComponent<Collider>(), new Vector3(0, -0.5f, 0), Vector3.up, new Vector3(0.1f, 0, 0)));
		Run(l_Driver, "");
		// Pausing the level stops a rolling sound that was playing.
		LevelManager.Instance.LevelState = LevelStateEnum.Paused;
		Run(l_Driver, "");
		Assert.False(l_Rolling.isPlaying);
	}

	[Fact]
	public void TheRotatingSoundFollowsTheSpinAndAGeneratorLoopsWhileItsMotorRuns()
	{
		// Built inactive so the sound data, joint and generator are in place before the components
		// wake together on SetActive(true).
		GameObject l_Wheel = new GameObject("Wheel");
		l_Wheel.SetActive(false);
		Rigidbody l_Body = l_Wheel.AddComponent<Rigidbody>();
		PhysicalSoundSourceController l_Sounds = l_Wheel.AddComponent<PhysicalSoundSourceController>();
		RotatingSoundSourceData l_Data = Scenes.SoundData(new RotatingSoundSourceData(), Scenes.Clip("spin", 1.0f), 1.0f, 9.0f, 1.0f, 2.0f, 0.0f, 1.0f);
		l_Data.rollOutFactor = 0.5f;
		l_Sounds.rotatingSoundSourcesData.Add(l_Data);
		GameObject l_CustomSource = new GameObject("Custom Source");
		l_CustomSource.SetActive(false);
		l_CustomSource.AddComponent<AudioSource>().maxDistance = 7.0f;
		RotatingSoundSourceData l_Custom = Scenes.SoundData(new RotatingSoundSourceData(), Scenes.Clip("whirr", 1.0f), 1.0f, 9.0f, 1.0f, 2.0f, 0.0f, 1.0f);
		// Custom rolloff clones the given source instead of using the default one: the clone is
		// parented to the wheel and keeps maxDistance 7.
		l_Custom.rolloffMode = AudioRolloffMode.Custom;
		l_Custom.customRolloffAudioSource = l_CustomSource;
		l_Sounds.rotatingSoundSourcesData.Add(l_Custom);
		HingeJoint l_Hinge = l_Wheel.AddComponent<HingeJoint>();
		l_Wheel.AddComponent<GeneratorSound>().generatorSound = Scenes.Clip("generator", 1.0f);
		new GameObject("Volumes").AddComponent<AudioVolumeManager>();
		l_Wheel.SetActive(true);
		Host.Step();

		AudioSource l_Spin = Driver.Find("Rotating Sound Source").GetComponent<AudioSource>();
		AudioSource l_Generator = Driver.Find("GeneratorSound").GetComponent<AudioSource>();
		l_Body.angularVelocity = new Vector3(0, 0, 2);
		Host.Step();
		Assert.True(l_Spin.isPlaying && l_Spin.loop);
		Assert.Equal(1.375f, l_Spin.pitch, 4);
		AudioSource l_Whirr = Driver.Find("Custom Source(Clone)").GetComponent<AudioSource>();
		Assert.Same(l_Wheel.transform, l_Whirr.transform.parent);
		Assert.Equal(7.0f, l_Whirr.maxDistance);
		Assert.True(l_Whirr.isPlaying);
		Assert.Equal("whirr", l_Whirr.clip.name);
		l_Body.angularVelocity = new Vector3(0, 0, 100);
		Host.Step();
		// A spin of 100 reads pitch 2.0, the same as the last numeric argument given to SoundData.
		Assert.Equal(2.0f, l_Spin.pitch, 4);
		l_Body.angularVelocity = Vector3.zero;
		Host.Step(5);
		// With the spin at zero, the loop has stopped within five frames.
		Assert.False(l_Spin.isPlaying);

		Assert.False(l_Generator.isPlaying);
		l_Hinge.useMotor = true;
		// After 120 frames with the hinge motor on, the generator sound loops; one frame after the
		// motor goes off it has stopped.
		Host.Step(120);
		Assert.True(l_Generator.isPlaying && l_Generator.loop);
		l_Hinge.useMotor = false;
		Host.Step();
		Assert.False(l_Generator.isPlaying);
	}
}
