// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour with their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_IsAwake;

		/// <summary>
		/// The GameObject this component is on.
		/// </summary>
		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		/// <summary>
		/// The GameObject's Transform.
		/// </summary>
		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		/// <summary>
		/// The GameObject's name.
		/// </summary>
		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		/// <summary>
		/// The GameObject's Rigidbody, or null.
		/// </summary>
		public Rigidbody rigidbody
		{
			get { return m_GameObject.rigidbody; }
		}

		/// <summary>
		/// The GameObject's Camera, or null.
		/// </summary>
		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		/// <summary>
		/// The GameObject's AudioSource, or null.
		/// </summary>
		public AudioSource audio
		{
			get { return m_GameObject.audio; }
		}

		/// <summary>
		/// The GameObject's Collider, or null.
		/// </summary>
		public Collider collider
		{
			get { return m_GameObject.collider; }
		}

		/// <summary>
		/// The GameObject's Renderer, or null.
		/// </summary>
		public Renderer renderer
		{
			get { return m_GameObject.renderer; }
		}

		/// <summary>
		/// The GameObject's Animation, or null.
		/// </summary>
		public Animation animation
		{
			get { return m_GameObject.animation; }
		}

		/// <summary>
		/// The GameObject's ParticleEmitter, or null.
		/// </summary>
		public ParticleEmitter particleEmitter
		{
			get { return GetComponent<ParticleEmitter>(); }
		}

		/// <summary>
		/// The GameObject's HingeJoint, or null.
		/// </summary>
		public HingeJoint hingeJoint
		{
			get { return GetComponent<HingeJoint>(); }
		}

		/// <summary>
		/// The first component of type T on the GameObject, or null.
		/// </summary>
		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		/// <summary>
		/// The first component of the type on the GameObject, or null.
		/// </summary>
		public Component GetComponent(Type a_Type)
		{
			return m_GameObject.GetComponent(a_Type);
		}

		/// <summary>
		/// Every component of type T on the GameObject.
		/// </summary>
		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		/// <summary>
		/// The first component of type T on the GameObject or its active descendants.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		/// <summary>
		/// Every component of type T on the GameObject and its active descendants.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		/// <summary>
		/// Every component of type T on the GameObject and its descendants.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool a_IncludeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(a_IncludeInactive);
		}

		/// <summary>
		/// Calls the method of that name on every behaviour of the GameObject.
		/// </summary>
		public void SendMessage(string a_MethodName, object a_Value)
		{
			m_GameObject.SendMessage(a_MethodName, a_Value);
		}

		/// <summary>
		/// Brings the component's callbacks in line with its GameObject's active state.
		/// </summary>
		internal virtual void RefreshState()
		{
			if (!m_IsAwake && m_GameObject.activeInHierarchy)
			{
				m_IsAwake = true;
				OnAwake();
			}
		}

		/// <summary>
		/// The engine's own work when the component awakes.
		/// </summary>
		internal virtual void OnAwake()
		{
		}
	}

	/// <summary>
	/// A component that can be enabled and disabled.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_IsOn;

		/// <summary>
		/// Enabling calls OnEnable, disabling OnDisable, on an active GameObject.
		/// </summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				RefreshState();
			}
		}

		internal override void RefreshState()
		{
			base.RefreshState();
			bool l_On = m_Enabled && !m_IsDestroyed && m_GameObject.activeInHierarchy;
			if (l_On != m_IsOn)
			{
				m_IsOn = l_On;
				OnEnabledChanged(l_On);
			}
		}

		/// <summary>
		/// The engine's own work when the behaviour turns on or off.
		/// </summary>
		internal virtual void OnEnabledChanged(bool a_On)
		{
		}
	}

	/// <summary>
	/// The base of every script: its messages (Awake, Start, Update, ...) are found by name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		private static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		internal bool m_IsStarted;

		internal override void OnAwake()
		{
			CallMessage("Awake", null);
		}

		internal override void OnEnabledChanged(bool a_On)
		{
			CallMessage(a_On ? "OnEnable" : "OnDisable", null);
		}

		/// <summary>
		/// Runs the coroutine at once up to its first yield; it goes on in later frames.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator a_Routine)
		{
			Coroutine l_Coroutine = new Coroutine(this, a_Routine);
			l_Coroutine.Resume();
			if (!l_Coroutine.m_IsDone)
			{
				Host.s_Coroutines.Add(l_Coroutine);
			}
			return l_Coroutine;
		}

		/// <summary>
		/// Stops every coroutine this behaviour started.
		/// </summary>
		public void StopAllCoroutines()
		{
			foreach (Coroutine l_Coroutine in Host.s_Coroutines)
			{
				if (l_Coroutine.m_Owner == this)
				{
					l_Coroutine.m_IsDone = true;
				}
			}
		}

		/// <summary>
		/// Whether the behaviour has the message of that name.
		/// </summary>
		internal bool HasMessage(string a_MethodName)
		{
			return FindMessage(GetType(), a_MethodName) != null;
		}

		/// <summary>
		/// Calls the message of that name (on the class or its bases, whatever its access), with a_Value when it takes
		/// a parameter; returns what it returns.
		/// </summary>
		internal object CallMessage(string a_MethodName, object a_Value)
		{
			MethodInfo l_Method = FindMessage(GetType(), a_MethodName);
			if (l_Method == null)
			{
				return null;
			}
			object[] l_Arguments = l_Method.GetParameters().Length == 0 ? null : new object[] { a_Value };
			try
			{
				object l_Result = l_Method.Invoke(this, l_Arguments);
				IEnumerator l_Routine = l_Result as IEnumerator;
				if (l_Routine != null)
				{
					return StartCoroutine(l_Routine);
				}
				return l_Result;
			}
			catch (TargetInvocationException l_Exception)
			{
				// As in Unity, the exception is logged and the frame goes on.
				Exception l_Inner = l_Exception.InnerException;
				Debug.LogError("Exception in " + GetType().Name + "." + a_MethodName + ": " + l_Inner.GetType().Name + ": " + l_Inner.Message + "\n" + l_Inner.StackTrace);
				return null;
			}
		}

		private static MethodInfo FindMessage(Type a_Type, string a_MethodName)
		{
			string l_Key = a_Type.FullName + "." + a_MethodName;
			MethodInfo l_Method;
			if (s_Methods.TryGetValue(l_Key, out l_Method))
			{
				return l_Method;
			}
			for (Type l_Type = a_Type; l_Type != null && l_Type != typeof(MonoBehaviour); l_Type = l_Type.BaseType)
			{
				foreach (MethodInfo l_Candidate in l_Type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (l_Candidate.Name == a_MethodName && l_Candidate.GetParameters().Length <= 1)
					{
						l_Method = l_Candidate;
						break;
					}
				}
				if (l_Method != null)
				{
					break;
				}
			}
			s_Methods[l_Key] = l_Method;
			return l_Method;
		}
	}
}
