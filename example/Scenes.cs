// The game's scenes, built in code as Unity would load them from its scene files. Art and sound are blank
// placeholders: plain materials and textures, silent clips with a length, a line of placeholder text.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds and registers the scenes: 0 main menu, 1 map selector, 2 map 1, 3 to 5 its levels 1 to 3.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The layer of the map locations, which the map egg's ray hits.
	/// </summary>
	public const int c_LocationLayer = 8;

	/// <summary>
	/// Registers every scene with the host under its index.
	/// </summary>
	public static void Register()
	{
		// Scene indices here must match the ones SceneLookupManager is given in BuildMainMenu: 0
		// menu, 1 selector, 2 map, 3 to 5 levels. Each lambda passes its fixed level number to
		// BuildLevel.
		Host.RegisterScene(0, BuildMainMenu);
		Host.RegisterScene(1, BuildMapSelector);
		Host.RegisterScene(2, BuildMap);
		Host.RegisterScene(3, () => BuildLevel(1));
		Host.RegisterScene(4, () => BuildLevel(2));
		Host.RegisterScene(5, () => BuildLevel(3));
	}

	#region placeholders

	/// <summary>
	/// A silent clip of that length.
	/// </summary>
	public static AudioClip Clip(string a_Name, float a_Seconds)
	{
		// The sample count is the length in milliseconds and the rate is 1000 per second, so the
		// clip lasts a_Seconds: 0.3 gives 300 samples, 0.3 s. The int cast drops any part of a
		// millisecond.
		return AudioClip.Create(a_Name, (int)(a_Seconds * 1000), 1, 1000, false, false);
	}

	/// <summary>
	/// Only the name is set, and the name is all that tells these materials apart.
	/// </summary>
	private static Material PlainMaterial(string a_Name)
	{
		Material l_Material = new Material();
		l_Material.name = a_Name;
		return l_Material;
	}

	/// <summary>
	/// The clip has a name and a length but no curves. EggAnimationChild adds clips to an Animation
	/// under this name.
	/// </summary>
	private static AnimationClip AnimClip(string a_Name, float a_Seconds)
	{
		AnimationClip l_Clip = new AnimationClip();
		l_Clip.name = a_Name;
		l_Clip.length = a_Seconds;
		return l_Clip;
	}

	/// <summary>
	/// A new, inactive object: its components are set up before SetActive(true) wakes them, as after a scene load.
	/// </summary>
	private static GameObject Inactive(string a_Name, Transform a_Parent, Vector3 a_Position)
	{
		// Deactivating before parenting means no component added later wakes until the caller
		// calls SetActive(true). A null parent makes a root object, whose local position is its
		// world position.
		GameObject l_GameObject = new GameObject(a_Name);
		l_GameObject.SetActive(false);
		l_GameObject.transform.parent = a_Parent;
		l_GameObject.transform.localPosition = a_Position;
		return l_GameObject;
	}

	private static GameObject Child(string a_Name, Transform a_Parent, Vector3 a_Position)
	{
		// The object is active from the start, so each component wakes as it is added. Use this
		// only for components that need no fields set first, or under a parent that is still
		// inactive.
		GameObject l_GameObject = Inactive(a_Name, a_Parent, a_Position);
		l_GameObject.SetActive(true);
		return l_GameObject;
	}

	private static AudioSource Sound(GameObject a_GameObject, AudioClip a_Clip)
	{
		AudioSource l_AudioSource = a_GameObject.AddComponent<AudioSource>();
		l_AudioSource.clip = a_Clip;
		// With playOnAwake off, the clip sounds only when a component on this object plays it.
		l_AudioSource.playOnAwake = false;
		a_GameObject.AddComponent<AudioVolumeController>();
		return l_AudioSource;
	}

	private static void Camera(Vector3 a_Position, bool a_Scrolling)
	{
		// Kept inactive until SmoothCameraTargetScrolling is added, so both components wake
		// together.
		GameObject l_GameObject = Inactive("Main Camera", null, a_Position);
		l_GameObject.AddComponent<Camera>();
		if (a_Scrolling)
		{
			l_GameObject.AddComponent<SmoothCameraTargetScrolling>();
		}
		l_GameObject.SetActive(true);
	}

	private static TextMesh Text(string a_Name, Transform a_Parent, string a_Text)
	{
		// Added through Child, so the TextMesh wakes before its text is set. The Driver prints a
		// text line once it sees a new or changed text.
		TextMesh l_TextMesh = Child(a_Name, a_Parent, Vector3.zero).AddComponent<TextMesh>();
		l_TextMesh.text = a_Text;
		return l_TextMesh;
	}

	private static void MenuSounds(MenuManager a_MenuManager)
	{
		a_MenuManager.moveSound = Clip("menu move", 0.1f);
		a_MenuManager.selectSound = Clip("menu select", 0.1f);
	}

	/// <summary>
	/// A FeatherGUI with its renderer, sound and particles.
	/// </summary>
	private static void FeatherDisplay(int a_Index, Transform a_Parent, List<FeatherGUI> a_List)
	{
		// Display i sits at local x = i, so the three displays are at 0, 1 and 2.
		GameObject l_GameObject = Inactive("FeatherGUI " + a_Index, a_Parent, new Vector3(a_Index, 0, 0));
		l_GameObject.AddComponent<MeshRenderer>();
		Sound(l_GameObject, Clip("feather gui", 0.2f));
		l_GameObject.AddComponent<ParticleEmitter>();
		ParticleAnimator l_Animator = l_GameObject.AddComponent<ParticleAnimator>();
		// Four white steps, then clear.
		l_Animator.colorAnimation = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.clear };
		FeatherGUI l_FeatherGUI = l_GameObject.AddComponent<FeatherGUI>();
		l_FeatherGUI.featherIndex = a_Index;
		// Maps pass MapGUI.feathers, which gets the displays in index order. Levels pass null.
		if (a_List != null)
		{
			a_List.Add(l_FeatherGUI);
		}
		l_GameObject.SetActive(true);
	}

	/// <summary>
	/// The egg's animated child: an Animation with its clips and EggAnimation with its sounds.
	/// </summary>
	private static void EggAnimationChild(Transform a_Egg)
	{
		GameObject l_GameObject = Inactive("EggAnimation", a_Egg, Vector3.zero);
		Animation l_Animation = l_GameObject.AddComponent<Animation>();
		// Off, so the egg's clips play only when a component starts them.
		l_Animation.playAutomatically = false;
		EggAnimation l_EggAnimation = l_GameObject.AddComponent<EggAnimation>();
		l_EggAnimation.openEgg = AnimClip("open", 0.5f);
		l_EggAnimation.closeEgg = AnimClip("close", 0.5f);
		l_EggAnimation.idleAnimations.Add(AnimClip("idle", 1.0f));
		// The Animation needs every clip under its name; idleAnimations[0] is the idle clip just
		// added.
		foreach (AnimationClip l_Clip in new AnimationClip[] { l_EggAnimation.openEgg, l_EggAnimation.closeEgg, l_EggAnimation.idleAnimations[0] })
		{
			l_Animation.AddClip(l_Clip, l_Clip.name);
		}
		l_EggAnimation.openEggAudio = Clip("egg open", 0.3f);
		l_EggAnimation.closeEggAudio = Clip("egg close", 0.3f);
		l_EggAnimation.prepareAnimationAudio = Clip("egg prepare", 0.3f);
		l_EggAnimation.quackAudio = Clip("quack", 0.3f);
		l_GameObject.SetActive(true);
	}

	/// <summary>
	/// A physical sound source's data on the default layer: its clip, and velocity mapped to pitch and volume.
	/// </summary>
	public static T SoundData<T>(T a_Data, AudioClip a_Clip, float a_LowerVelocity, float a_UpperVelocity, float a_LowerPitch, float a_UpperPitch, float a_LowerVolume, float a_UpperVolume) where T : PhysicalSoundSourceData
	{
		// Mask 1 is bit 0, the default layer only.
		a_Data.layerMask = 1;
		a_Data.clip = a_Clip;
		a_Data.lowerVelocity = a_LowerVelocity;
		a_Data.upperVelocity = a_UpperVelocity;
		a_Data.lowerPitch = a_LowerPitch;
		a_Data.upperPitch = a_UpperPitch;
		a_Data.lowerVolume = a_LowerVolume;
		a_Data.upperVolume = a_UpperVolume;
		return a_Data;
	}

	/// <summary>
	/// The egg's body: LevelEgg (with its collider and rigidbody), MapEgg and EggActivator in the given mode, its
	/// sounds and its animation.
	/// </summary>
	private static GameObject Egg(string a_Name, EggMode a_Mode, Vector3 a_Position)
	{
		// Both scenes use this body: it carries LevelEgg and MapEgg, and EggActivator gets the
		// mode. It is returned still inactive, so callers can set more fields before it wakes.
		GameObject l_Egg = Inactive(a_Name, null, a_Position);
		l_Egg.AddComponent<LevelEgg>();
		MapEgg l_MapEgg = l_Egg.AddComponent<MapEgg>();
		l_MapEgg.useCameraInGameObject = false;
		// 1 << 8 is 256, a mask that holds only the map locations' layer.
		l_MapEgg.layers = 1 << c_LocationLayer;
		l_MapEgg.positionOffset = new Vector3(0, 0.5f, 0);
		l_Egg.AddComponent<EggActivator>().eggMode = a_Mode;
		l_MapEgg.rollingSoundLayer = 1;
		PhysicalSoundSourceController l_Sounds = l_Egg.AddComponent<PhysicalSoundSourceController>();
		// The bounds pair up: a bump at velocity 1 goes with pitch 0.8 and volume 0.2, one at
		// velocity 10 with pitch 1.2 and volume 1.0.
		l_Sounds.collidingSoundSourcesData.Add(SoundData(new CollidingSoundSourceData(), Clip("bump", 0.2f), 1.0f, 10.0f, 0.8f, 1.2f, 0.2f, 1.0f));
		// The rolling sound covers much smaller velocities, 0.01 to 0.2, and volumes of only 0.001
		// to 0.01.
		RollingSoundSourceData l_Rolling = SoundData(new RollingSoundSourceData(), Clip("rolling", 1.0f), 0.01f, 0.2f, 0.5f, 1.5f, 0.001f, 0.01f);
		l_Rolling.rollOutFactor = 0.5f;
		l_Sounds.rollingSoundSourcesData.Add(l_Rolling);
		l_Egg.AddComponent<CameraTarget>();
		EggAnimationChild(l_Egg.transform);
		return l_Egg;
	}

	#endregion

	#region scenes

	/// <summary>
	/// Scene 0: the managers every scene finds through their Instance, and the main menu.
	/// </summary>
	public static void BuildMainMenu()
	{
		// Managers that need no fields set go through Child and wake at once. The rest are filled
		// in while inactive.
		Child("MessageManager", null, Vector3.zero).AddComponent<MessageManager>();

		// These indices repeat the ones in Register. Changing a scene's number means changing both
		// places.
		GameObject l_Lookup = Inactive("SceneLookupManager", null, Vector3.zero);
		SceneLookupManager l_SceneLookupManager = l_Lookup.AddComponent<SceneLookupManager>();
		l_SceneLookupManager.mainMenuIndex = 0;
		l_SceneLookupManager.mapSelectorSceneIndex = 1;
		MapScene l_MapScene = new MapScene();
		l_MapScene.mapSceneIndex = 2;
		l_MapScene.levelScenes = new List<LevelScene>();
		// Indices 3, 4 and 5 are levels 1, 2 and 3 of map 1, in that order in levelScenes.
		for (int i = 3; i <= 5; ++i)
		{
			LevelScene l_LevelScene = new LevelScene();
			l_LevelScene.levelSceneIndex = i;
			l_MapScene.levelScenes.Add(l_LevelScene);
		}
		l_SceneLookupManager.mapScenes.Add(l_MapScene);
		l_Lookup.SetActive(true);

		GameObject l_Fade = Inactive("CameraFadeManager", null, Vector3.zero);
		l_Fade.AddComponent<CameraFadeManager>().transition = TransitionEnum.SmoothInOut;
		l_Fade.SetActive(true);

		Child("AudioVolumeManager", null, Vector3.zero).AddComponent<AudioVolumeManager>();

		GameObject l_Music = Inactive("MusicManager", null, Vector3.zero);
		// The music source loops and waits to be played. The AudioVolumeController on it is typed
		// as Music.
		AudioSource l_MusicSource = l_Music.AddComponent<AudioSource>();
		l_MusicSource.playOnAwake = false;
		l_MusicSource.loop = true;
		l_Music.AddComponent<AudioVolumeController>().audioPlayerType = AudioPlayerEnum.Music;
		MusicManager l_MusicManager = l_Music.AddComponent<MusicManager>();
		// A 60-second clip has 60000 samples at the rate Clip uses.
		l_MusicManager.menuMusic = Clip("menu music", 60.0f);
		l_MusicManager.levelSongs.Add(Clip("level song 1", 60.0f));
		l_MusicManager.levelSongs.Add(Clip("level song 2", 60.0f));
		l_Music.SetActive(true);

		Child("GameManager", null, Vector3.zero).AddComponent<GameManager>();
		Child("LevelDataManager", null, Vector3.zero).AddComponent<LevelDataManager>();

		GameObject l_Resources = Inactive("ResourceManager", null, Vector3.zero);
		ResourceManager l_ResourceManager = l_Resources.AddComponent<ResourceManager>();
		l_ResourceManager.featherCollected = PlainMaterial("feather collected");
		l_ResourceManager.featherNeverCollected = PlainMaterial("feather never collected");
		l_Resources.SetActive(true);

		// The portal calls back the object that KongregateManager names in its page call.
		Child("MyUnityObject", null, Vector3.zero).AddComponent<KongregateManager>();
		Child("GUIManager", null, Vector3.zero).AddComponent<GUIManager>();
		Child("FadeInOnStart", null, Vector3.zero).AddComponent<FadeInOnStart>();

		// The menu's six components are all added before activation, so each finds the others when
		// it wakes.
		GameObject l_Menu = Inactive("Main Menu", null, Vector3.zero);
		l_Menu.AddComponent<MainMenuStyleManager>();
		l_Menu.AddComponent<MainMenuMainMenu>();
		MainMenuIntro l_Intro = l_Menu.AddComponent<MainMenuIntro>();
		// Placeholder story and a blank 256 by 256 picture.
		l_Intro.storyText = new TextAsset("An egg rolls out into the world.");
		l_Intro.storyPicture = new Texture2D(256, 256);
		l_Menu.AddComponent<MainMenuOptionsMenu>();
		l_Menu.AddComponent<MainMenuCredits>().creditsText = new TextAsset("Credits\nPlaceholder text");
		MenuManager l_MenuManager = l_Menu.AddComponent<MenuManager>();
		l_MenuManager.showMenuOnStart = true;
		MenuSounds(l_MenuManager);
		l_Menu.SetActive(true);

		GameObject l_Progress = Inactive("Progress", null, Vector3.zero);
		// The TextMesh starts with no text. The Driver reports its first text as a change.
		l_Progress.AddComponent<TextMesh>();
		l_Progress.AddComponent<SetProgress>();
		l_Progress.SetActive(true);

		// The menu camera does not scroll.
		Camera(new Vector3(0, 0, -10), false);
	}

	/// <summary>
	/// Scene 1: the map selector.
	/// </summary>
	public static void BuildMapSelector()
	{
		// The icon template is never activated here; MapSelector is given it as mapPrefab.
		GameObject l_Prefab = Inactive("Map Icon", null, Vector3.zero);
		l_Prefab.AddComponent<MeshRenderer>();

		GameObject l_Selector = Inactive("MapSelector", null, Vector3.zero);
		MapSelector l_MapSelector = l_Selector.AddComponent<MapSelector>();
		l_MapSelector.mapPrefab = l_Prefab;
		// There are two map materials, though only map 1 is built as a scene.
		l_MapSelector.mapMaterials = new Material[] { PlainMaterial("map 1"), PlainMaterial("map 2") };
		l_MapSelector.lockedMaterial = PlainMaterial("locked map");
		l_Selector.SetActive(true);

		Child("FadeInOnStart", null, Vector3.zero).AddComponent<FadeInOnStart>();
		Camera(new Vector3(0, 1, -5), false);
	}

	/// <summary>
	/// Scene 2: map 1 with the locations of levels 1 to 3, their connections, the egg and the map menu.
	/// </summary>
	public static void BuildMap()
	{
		// The camera is built first so Camera.main can be read at once. UnityEngine.Camera is
		// written out because inside this class the plain name Camera means the method above.
		Camera(new Vector3(0, 10, -10), false);
		UnityEngine.Camera l_Camera = UnityEngine.Camera.main;
		// Pitching the camera 45 degrees down aims it from (0, 10, -10) straight at the origin,
		// about 14.1 units ahead.
		l_Camera.transform.rotation = Quaternion.Euler(45, 0, 0);

		GameObject l_MapObject = Inactive("Map", null, Vector3.zero);
		Map l_Map = l_MapObject.AddComponent<Map>();
		l_Map.mapNumber = 1;
		l_Map.connectionMaterial = PlainMaterial("connection");
		l_MapObject.AddComponent<MapEggSound>().unlockSound = Clip("unlock", 1.0f);
		MapLocation[] l_Locations = new MapLocation[3];
		for (int i = 0; i < 3; ++i)
		{
			// Locations sit at x = 0, 4 and 8. They are on c_LocationLayer with a SphereCollider,
			// so the map egg's ray mask can hit them.
			GameObject l_Location = Inactive("Location " + (i + 1), l_MapObject.transform, new Vector3(4 * i, 0, 0));
			l_Location.layer = c_LocationLayer;
			l_Location.AddComponent<SphereCollider>();
			ChuckMapLocation l_MapLocation = l_Location.AddComponent<ChuckMapLocation>();
			l_MapLocation.levelNumber = i + 1;
			// Only level 1's location is the start.
			l_MapLocation.isStartLocation = i == 0;
			l_Location.SetActive(true);
			l_Locations[i] = l_MapLocation;
		}
		// Two connections, 1 to 2 and 2 to 3. Each is one-way: Right leads forward, Left leads
		// back.
		for (int i = 0; i < 2; ++i)
		{
			// Connection i is placed at x = 4i, the x of its first location.
			GameObject l_Connection = Inactive("Connection " + (i + 1) + "-" + (i + 2), l_MapObject.transform, new Vector3(4 * i, 0, 0));
			MapConnection l_MapConnection = l_Connection.AddComponent<MapConnection>();
			l_MapConnection.mapLocation1 = l_Locations[i];
			l_MapConnection.mapLocation2 = l_Locations[i + 1];
			l_MapConnection.direction1To2 = DirectionEnum.Right;
			l_MapConnection.direction2To1 = DirectionEnum.Left;
			l_MapConnection.isDirectional = true;
			for (int j = 0; j < 3; ++j)
			{
				// The local control points (0,0,0), (2,0,1) and (4,0,0) have T 0, 2 and 4. A
				// connection therefore runs from its first location to the next one 4 units on,
				// bulging 1 unit in z halfway. They wake only when the connection does.
				GameObject l_Point = Child("Control Point " + j, l_Connection.transform, new Vector3(2 * j, 0, j == 1 ? 1 : 0));
				l_Point.AddComponent<SplineControlPointComponent>().T = 2 * j;
			}
			l_Connection.SetActive(true);
		}
		// The map wakes after every location and connection under it is set up.
		l_MapObject.SetActive(true);

		GameObject l_Egg = Egg("Egg", EggMode.Map, Vector3.zero);
		// The egg gets its camera before it wakes, since useCameraInGameObject is off.
		l_Egg.GetComponent<MapEgg>().usedCamera = l_Camera;
		l_Egg.SetActive(true);

		Child("MapManager", null, Vector3.zero).AddComponent<MapManager>();

		GameObject l_GUI = Inactive("MapGUI", null, Vector3.zero);
		MapGUI l_MapGUI = l_GUI.AddComponent<MapGUI>();
		l_MapGUI.mapEgg = l_Egg.GetComponent<MapEgg>();
		for (int i = 0; i < 3; ++i)
		{
			FeatherDisplay(i, l_GUI.transform, l_MapGUI.feathers);
		}
		// Both texts start empty, so the Driver reports them when they are first filled.
		l_MapGUI.collectedText = Text("Cherries", l_GUI.transform, "");
		l_MapGUI.timeText = Text("Time", l_GUI.transform, "");
		l_MapGUI.cherry = Child("Cherry Icon", l_GUI.transform, Vector3.zero).AddComponent<MeshRenderer>();
		l_MapGUI.descriptionBackground = Child("Description Background", l_GUI.transform, Vector3.zero).AddComponent<MeshRenderer>();
		l_MapGUI.descriptionTextMesh = Text("Description", l_GUI.transform, "Arrows move, Return plays, Escape opens the menu");
		l_GUI.SetActive(true);

		GameObject l_Menu = Inactive("Map Menu", null, Vector3.zero);
		l_Menu.AddComponent<MapMenuStyleManager>();
		l_Menu.AddComponent<MapMenuPausedMenu>();
		l_Menu.AddComponent<MapMenuOptionsMenu>();
		// Each menu gets its own MenuManager with the same two sounds.
		MenuSounds(l_Menu.AddComponent<MenuManager>());
		l_Menu.AddComponent<MapMenuHandler>();
		l_Menu.SetActive(true);
	}

	/// <summary>
	/// Scenes 3 to 5: a level of map 1 with its check points, cherries, feathers, finish, hint and menus.
	/// </summary>
	public static void BuildLevel(int a_Level)
	{
		// The level egg stays inactive here and is handed to LevelManager as its marble.
		GameObject l_Marble = Egg("Marble", EggMode.Level, Vector3.zero);

		GameObject l_Manager = Inactive("LevelManager", null, Vector3.zero);
		LevelManager l_LevelManager = l_Manager.AddComponent<LevelManager>();
		l_LevelManager.marble = l_Marble;
		// The bounds run from x = -10 and y = -10. The width is 30 for level 1 (to x = 20) and 50
		// for level 3 (to x = 40); the height is always 30.
		l_LevelManager.levelBounds = new Rect(-10, -10, 20 + 10 * a_Level, 30);
		l_Manager.SetActive(true);

		for (int i = 0; i < 2; ++i)
		{
			// Two trigger check points, at x = 0 and x = 10, with indices 0 and 1.
			GameObject l_CheckPoint = Inactive("CheckPoint " + i, null, new Vector3(10 * i, 0, 0));
			l_CheckPoint.AddComponent<SphereCollider>().isTrigger = true;
			CheckPoint l_Point = l_CheckPoint.AddComponent<CheckPoint>();
			l_Point.checkPointIndex = i;
			l_Point.loopSound = Clip("check point loop", 1.0f);
			l_Point.activationSound = Clip("check point activation", 0.5f);
			Child("Flag", l_CheckPoint.transform, Vector3.zero).AddComponent<Animation>().clip = AnimClip("flag", 1.0f);
			l_CheckPoint.SetActive(true);
		}
		// A level holds 2 + its number of cherries: level 1 has three, at x = 3, 6 and 9; level 3
		// has five, up to x = 15.
		for (int i = 1; i <= 2 + a_Level; ++i)
		{
			GameObject l_Cherry = Inactive("Cherry " + i, null, new Vector3(3 * i, 1, 0));
			l_Cherry.AddComponent<SphereCollider>().isTrigger = true;
			l_Cherry.AddComponent<MeshRenderer>();
			Sound(l_Cherry, Clip("cherry", 0.3f));
			l_Cherry.AddComponent<Cherry>();
			l_Cherry.SetActive(true);
		}
		for (int i = 0; i < 3; ++i)
		{
			// Three feathers at x = 2, 7 and 12. Their indices 0 to 2 match the three
			// FeatherDisplay objects of LevelGUI.
			GameObject l_Feather = Inactive("Feather " + i, null, new Vector3(5 * i + 2, 2, 0));
			l_Feather.AddComponent<SphereCollider>().isTrigger = true;
			l_Feather.AddComponent<MeshRenderer>();
			Sound(l_Feather, Clip("feather", 0.5f));
			l_Feather.AddComponent<ParticleEmitter>();
			l_Feather.AddComponent<ParticleAnimator>().colorAnimation = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.clear };
			l_Feather.AddComponent<Feather>().featherIndex = i;
			l_Feather.SetActive(true);
		}

		GameObject l_Finish = Inactive("Finish", null, new Vector3(20, 0, 0));
		l_Finish.AddComponent<BoxCollider>().isTrigger = true;
		l_Finish.AddComponent<Finish>();
		l_Finish.SetActive(true);

		GameObject l_Hint = Inactive("Hint", null, new Vector3(5, 0, 0));
		l_Hint.AddComponent<BoxCollider>().isTrigger = true;
		// The hint's source has no clip of its own; HintGUI keeps its own move-in and move-out
		// clips.
		Sound(l_Hint, null);
		HintGUI l_HintGUI = l_Hint.AddComponent<HintGUI>();
		l_HintGUI.hintTexture = new Texture2D(256, 128);
		l_HintGUI.hintTexture.name = "hint: jump with space";
		l_HintGUI.moveInClip = Clip("hint in", 0.2f);
		l_HintGUI.moveOutClip = Clip("hint out", 0.2f);
		l_Hint.SetActive(true);

		GameObject l_Menu = Inactive("Level Menu", null, Vector3.zero);
		l_Menu.AddComponent<LevelMenuStyleManager>();
		l_Menu.AddComponent<LevelPausedMenu>();
		l_Menu.AddComponent<LevelOptionsMenu>();
		l_Menu.AddComponent<LevelFinishedMenu>();
		l_Menu.AddComponent<LevelFailedMenu>();
		MenuSounds(l_Menu.AddComponent<MenuManager>());
		l_Menu.AddComponent<LevelMenuHandler>();
		l_Menu.SetActive(true);

		GameObject l_GUI = Inactive("LevelGUI", null, Vector3.zero);
		LevelGUI l_LevelGUI = l_GUI.AddComponent<LevelGUI>();
		l_LevelGUI.collectedText = Text("Cherries", l_GUI.transform, "");
		l_LevelGUI.timeText = Text("Time", l_GUI.transform, "");
		for (int i = 0; i < 3; ++i)
		{
			// LevelGUI gets no list, so the level's displays are only children of the GUI.
			FeatherDisplay(i, l_GUI.transform, null);
		}
		l_GUI.SetActive(true);

		GameObject l_FinishSound = Inactive("FinishSound", null, Vector3.zero);
		l_FinishSound.AddComponent<FinishSound>().finishSound = Clip("finish", 1.0f);
		l_FinishSound.SetActive(true);

		// Only the level camera gets SmoothCameraTargetScrolling; the egg carries the
		// CameraTarget.
		Camera(new Vector3(0, 0, -15), true);
	}

	#endregion
}
