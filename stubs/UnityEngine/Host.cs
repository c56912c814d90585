// Stands in for the Unity engine: the player loop, and the few calls the host (the example, the tests) drives it by.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Runs the frames of the stand-in engine and lets the host feed input and read what the game shows.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> s_GameObjects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
		private static Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
		internal static int s_PendingLevel = -1;

		/// <summary>
		/// The length of one frame in real seconds.
		/// </summary>
		public static float frameLength = 1.0f / 60.0f;

		/// <summary>
		/// How many scenes were loaded so far.
		/// </summary>
		public static int loadCount;

		/// <summary>
		/// Every line written to the log (Debug.Log, Debug.LogError, exceptions, calls to the web page).
		/// </summary>
		public static readonly List<string> log = new List<string>();

		/// <summary>
		/// Every sound an AudioSource was asked to play.
		/// </summary>
		public static readonly List<PlayedSound> sounds = new List<PlayedSound>();

		/// <summary>
		/// What OnGUI drew in the last frame.
		/// </summary>
		public static List<GUIRecord> gui
		{
			get { return GUI.s_LastRecord; }
		}

		/// <summary>
		/// Registers the builder of the scene with that index; Application.LoadLevel runs it.
		/// </summary>
		public static void RegisterScene(int a_Index, Action a_Builder)
		{
			s_Scenes[a_Index] = a_Builder;
		}

		/// <summary>
		/// The keys and mouse buttons held from the next frame on, by Unity's key names ("up", "left shift", "mouse 0").
		/// </summary>
		public static void SetKeys(params string[] a_KeyNames)
		{
			Input.s_Held.Clear();
			foreach (string l_Name in a_KeyNames)
			{
				Input.s_Held.Add(Input.ParseKey(l_Name));
			}
		}

		/// <summary>
		/// Moves the mouse (screen pixels, origin at the bottom left).
		/// </summary>
		public static void SetMousePosition(Vector3 a_Position)
		{
			Input.s_MousePosition = a_Position;
		}

		/// <summary>
		/// Clicks, in the next OnGUI, the Button or Toggle with that text or control name.
		/// </summary>
		public static void Click(string a_Text)
		{
			GUI.s_PendingClick = a_Text;
		}

		/// <summary>
		/// Runs a_Frames frames.
		/// </summary>
		public static void Step(int a_Frames)
		{
			for (int i = 0; i < a_Frames; ++i)
			{
				Step();
			}
		}

		/// <summary>
		/// Runs one frame: starts, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, destroys, then a pending load.
		/// </summary>
		public static void Step()
		{
			Time.BeginFrame(frameLength);
			Input.BeginFrame();
			for (int i = 0; i < s_Behaviours.Count; ++i)
			{
				MonoBehaviour l_Behaviour = s_Behaviours[i];
				if (!l_Behaviour.m_IsStarted && l_Behaviour.m_IsOn && !l_Behaviour.m_IsDestroyed)
				{
					l_Behaviour.m_IsStarted = true;
					l_Behaviour.CallMessage("Start", null);
				}
			}
			if (Time.timeScale > 0.0f)
			{
				Time.s_InFixedUpdate = true;
				SendToAll("FixedUpdate");
				Time.s_InFixedUpdate = false;
			}
			SendToAll("Update");
			foreach (Coroutine l_Coroutine in s_Coroutines.ToArray())
			{
				if (l_Coroutine.m_Owner.m_IsDestroyed || !l_Coroutine.m_Owner.gameObject.activeInHierarchy)
				{
					l_Coroutine.m_IsDone = true;
				}
				else if (!l_Coroutine.m_IsDone && l_Coroutine.IsReady())
				{
					try
					{
						l_Coroutine.Resume();
					}
					catch (Exception l_Exception)
					{
						// As in Unity, the exception is logged and only that coroutine ends.
						l_Coroutine.m_IsDone = true;
						Debug.LogError("Exception in a coroutine of " + l_Coroutine.m_Owner.GetType().Name + ": " + l_Exception.GetType().Name + ": " + l_Exception.Message + "\n" + l_Exception.StackTrace);
					}
				}
			}
			s_Coroutines.RemoveAll(l_Coroutine => l_Coroutine.m_IsDone);
			SendToAll("LateUpdate");
			GUI.BeginFrame();
			SendToAll("OnGUI");
			GUI.EndFrame();
			ProcessDestroys();
			if (s_PendingLevel >= 0)
			{
				LoadLevelNow(s_PendingLevel);
			}
		}

		/// <summary>
		/// Destroys every object and clears the prefs, the time, the input, the scenes and the records.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject l_GameObject in s_GameObjects.ToArray())
			{
				if (!l_GameObject.m_IsDestroyed && l_GameObject.transform.parent == null)
				{
					DestroyNow(l_GameObject);
				}
			}
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_PendingDestroys.Clear();
			s_Scenes.Clear();
			s_PendingLevel = -1;
			loadCount = 0;
			Application.s_LoadedLevel = 0;
			Time.Reset();
			Input.s_Held.Clear();
			Input.s_MousePosition = Vector3.zero;
			Input.BeginFrame();
			GUI.Reset();
			Screen.SetResolution(800, 600, false);
			Random.s_Random = new System.Random(0);
			PlayerPrefs.DeleteAll();
			Physics.s_IgnoredPairs.Clear();
			log.Clear();
			sounds.Clear();
		}

		private static void SendToAll(string a_MethodName)
		{
			foreach (MonoBehaviour l_Behaviour in s_Behaviours.ToArray())
			{
				if (l_Behaviour.m_IsOn && l_Behaviour.m_IsStarted && !l_Behaviour.m_IsDestroyed)
				{
					l_Behaviour.CallMessage(a_MethodName, null);
				}
			}
		}

		internal static void QueueDestroy(Object a_Object, float a_Time)
		{
			s_PendingDestroys.Add(new KeyValuePair<Object, float>(a_Object, a_Time));
		}

		private static void ProcessDestroys()
		{
			List<KeyValuePair<Object, float>> l_Due = s_PendingDestroys.FindAll(l_Pair => l_Pair.Value <= Time.time);
			while (l_Due.Count > 0)
			{
				s_PendingDestroys.RemoveAll(l_Pair => l_Pair.Value <= Time.time);
				foreach (KeyValuePair<Object, float> l_Pair in l_Due)
				{
					DestroyNow(l_Pair.Key);
				}
				l_Due = s_PendingDestroys.FindAll(l_Pair => l_Pair.Value <= Time.time);
			}
		}

		/// <summary>
		/// Destroys a GameObject with its children, or a component: OnDisable, then OnDestroy.
		/// </summary>
		private static void DestroyNow(Object a_Object)
		{
			if (a_Object.m_IsDestroyed)
			{
				return;
			}
			GameObject l_GameObject = a_Object as GameObject;
			List<Component> l_Components = new List<Component>();
			if (l_GameObject != null)
			{
				l_Components.AddRange(l_GameObject.GetComponentsInChildren<Component>(true));
			}
			else
			{
				l_Components.Add((Component)a_Object);
			}
			foreach (Component l_Component in l_Components)
			{
				Behaviour l_Behaviour = l_Component as Behaviour;
				if (l_Behaviour != null && l_Behaviour.m_IsOn)
				{
					l_Behaviour.m_IsOn = false;
					l_Behaviour.OnEnabledChanged(false);
				}
			}
			foreach (Component l_Component in l_Components)
			{
				MonoBehaviour l_Behaviour = l_Component as MonoBehaviour;
				if (l_Behaviour != null && l_Behaviour.m_IsAwake)
				{
					l_Behaviour.CallMessage("OnDestroy", null);
				}
			}
			foreach (Component l_Component in l_Components)
			{
				l_Component.m_IsDestroyed = true;
				l_Component.m_GameObject.m_Components.Remove(l_Component);
				if (l_Component is MonoBehaviour)
				{
					s_Behaviours.Remove((MonoBehaviour)l_Component);
				}
				if (l_Component is Transform)
				{
					Transform l_Transform = (Transform)l_Component;
					l_Transform.gameObject.m_IsDestroyed = true;
					s_GameObjects.Remove(l_Transform.gameObject);
					if (l_Transform.parent != null && l_GameObject != null && l_Transform == l_GameObject.transform)
					{
						l_Transform.parent.m_Children.Remove(l_Transform);
					}
				}
			}
		}

		private static void LoadLevelNow(int a_Index)
		{
			s_PendingLevel = -1;
			loadCount++;
			foreach (GameObject l_GameObject in s_GameObjects.ToArray())
			{
				if (!l_GameObject.m_IsDestroyed && l_GameObject.transform.parent == null && !l_GameObject.m_KeepOnLoad)
				{
					DestroyNow(l_GameObject);
				}
			}
			s_PendingDestroys.RemoveAll(l_Pair => l_Pair.Key.m_IsDestroyed);
			Application.s_LoadedLevel = a_Index;
			s_Scenes[a_Index]();
			// What destroyed itself in its Awake is gone before it could start, as in Unity.
			ProcessDestroys();
			foreach (MonoBehaviour l_Behaviour in s_Behaviours.ToArray())
			{
				if (l_Behaviour.m_IsOn && !l_Behaviour.m_IsDestroyed)
				{
					l_Behaviour.CallMessage("OnLevelWasLoaded", a_Index);
				}
			}
		}
	}
}
