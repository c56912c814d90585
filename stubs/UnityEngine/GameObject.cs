// Stands in for the Unity engine: GameObject, the holder of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A named object in the scene that holds a Transform and other components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_KeepOnLoad;
		private Transform m_Transform;

		/// <summary>
		/// The object's layer (0 to 31).
		/// </summary>
		public int layer;

		/// <summary>
		/// A new, active object with a Transform, in the scene.
		/// </summary>
		public GameObject() : this("New Game Object")
		{
		}

		/// <summary>
		/// A new, active object with a Transform, in the scene.
		/// </summary>
		public GameObject(string a_Name)
		{
			name = a_Name;
			Host.s_GameObjects.Add(this);
			m_Transform = new Transform();
			AttachComponent(m_Transform);
		}

		/// <summary>
		/// The object's Transform.
		/// </summary>
		public Transform transform
		{
			get { return m_Transform; }
		}

		/// <summary>
		/// The object itself.
		/// </summary>
		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Whether the object itself is active.
		/// </summary>
		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		/// <summary>
		/// Whether the object and all its parents are active.
		/// </summary>
		public bool activeInHierarchy
		{
			get
			{
				Transform l_Parent = m_Transform.parent;
				return m_ActiveSelf && (l_Parent == null || l_Parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Activates or deactivates the object: Awake and OnEnable, or OnDisable, on its behaviours and its children's.
		/// </summary>
		public void SetActive(bool a_Value)
		{
			if (m_ActiveSelf == a_Value)
			{
				return;
			}
			bool l_WasActive = activeInHierarchy;
			m_ActiveSelf = a_Value;
			if (l_WasActive != activeInHierarchy)
			{
				foreach (Component l_Component in GetComponentsInChildren<Component>(true))
				{
					l_Component.RefreshState();
				}
			}
		}

		/// <summary>
		/// Adds a component of type T (and those its [RequireComponent] names).
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds a component of the type (and those its [RequireComponent] names); on an active object it awakes at once.
		/// </summary>
		public Component AddComponent(Type a_Type)
		{
			foreach (RequireComponent l_Require in a_Type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type l_Required in new Type[] { l_Require.m_Type0, l_Require.m_Type1, l_Require.m_Type2 })
				{
					if (l_Required != null && GetComponent(l_Required) == null)
					{
						AddComponent(l_Required);
					}
				}
			}
			Component l_Component = (Component)Activator.CreateInstance(a_Type, true);
			FillSerializedDefaults(l_Component, a_Type, 0);
			AttachComponent(l_Component);
			return l_Component;
		}

		internal void AttachComponent(Component a_Component)
		{
			a_Component.m_GameObject = this;
			m_Components.Add(a_Component);
			MonoBehaviour l_Behaviour = a_Component as MonoBehaviour;
			if (l_Behaviour != null)
			{
				Host.s_Behaviours.Add(l_Behaviour);
			}
			if (activeInHierarchy)
			{
				a_Component.RefreshState();
			}
		}

		/// <summary>
		/// The first component of the type, or null.
		/// </summary>
		public Component GetComponent(Type a_Type)
		{
			foreach (Component l_Component in m_Components)
			{
				if (a_Type.IsInstanceOfType(l_Component) && !l_Component.m_IsDestroyed)
				{
					return l_Component;
				}
			}
			return null;
		}

		/// <summary>
		/// The first component of type T, or null.
		/// </summary>
		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>
		/// Every component of type T on this object.
		/// </summary>
		public T[] GetComponents<T>()
		{
			List<T> l_Found = new List<T>();
			foreach (Component l_Component in m_Components)
			{
				if (l_Component is T && !l_Component.m_IsDestroyed)
				{
					l_Found.Add((T)(object)l_Component);
				}
			}
			return l_Found.ToArray();
		}

		/// <summary>
		/// The first component of type T on this active object or its active descendants, depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T[] l_Found = GetComponentsInChildren<T>(false);
			return l_Found.Length > 0 ? l_Found[0] : default(T);
		}

		/// <summary>
		/// Every component of type T on this object and its descendants that are active.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		/// <summary>
		/// Every component of type T on this object and its descendants, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool a_IncludeInactive)
		{
			List<T> l_Found = new List<T>();
			CollectComponents(l_Found, a_IncludeInactive);
			return l_Found.ToArray();
		}

		private void CollectComponents<T>(List<T> a_Found, bool a_IncludeInactive)
		{
			if (!a_IncludeInactive && !activeInHierarchy)
			{
				return;
			}
			a_Found.AddRange(GetComponents<T>());
			foreach (Transform l_Child in m_Transform.m_Children.ToArray())
			{
				l_Child.gameObject.CollectComponents(a_Found, a_IncludeInactive);
			}
		}

		/// <summary>
		/// Calls the method of that name on every behaviour of this active object.
		/// </summary>
		public void SendMessage(string a_MethodName)
		{
			SendMessage(a_MethodName, null);
		}

		/// <summary>
		/// Calls the method of that name, with a_Value when it takes one, on every behaviour of this active object.
		/// </summary>
		public void SendMessage(string a_MethodName, object a_Value)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component l_Component in m_Components.ToArray())
			{
				MonoBehaviour l_Behaviour = l_Component as MonoBehaviour;
				if (l_Behaviour != null && !l_Behaviour.m_IsDestroyed)
				{
					l_Behaviour.CallMessage(a_MethodName, a_Value);
				}
			}
		}

		/// <summary>
		/// The object's Rigidbody, or null.
		/// </summary>
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		/// <summary>
		/// The object's Renderer, or null.
		/// </summary>
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		/// <summary>
		/// The object's Collider, or null.
		/// </summary>
		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		/// <summary>
		/// The object's AudioSource, or null.
		/// </summary>
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		/// <summary>
		/// The object's Animation, or null.
		/// </summary>
		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		/// <summary>
		/// Copies this object, its components and its children, unawakened, under a_Parent.
		/// </summary>
		internal GameObject CloneHierarchy(Transform a_Parent, Dictionary<Object, Object> a_Copies)
		{
			GameObject l_Copy = new GameObject(name);
			l_Copy.m_ActiveSelf = a_Parent == null ? false : m_ActiveSelf;
			l_Copy.layer = layer;
			a_Copies[this] = l_Copy;
			a_Copies[m_Transform] = l_Copy.m_Transform;
			l_Copy.m_Transform.SetParent(a_Parent);
			l_Copy.m_Transform.localPosition = m_Transform.localPosition;
			l_Copy.m_Transform.localRotation = m_Transform.localRotation;
			l_Copy.m_Transform.localScale = m_Transform.localScale;
			foreach (Component l_Component in m_Components)
			{
				if (l_Component is Transform || l_Component.m_IsDestroyed)
				{
					continue;
				}
				Component l_Clone = (Component)Activator.CreateInstance(l_Component.GetType(), true);
				Behaviour l_Behaviour = l_Component as Behaviour;
				if (l_Behaviour != null)
				{
					((Behaviour)l_Clone).m_Enabled = l_Behaviour.m_Enabled;
				}
				a_Copies[l_Component] = l_Clone;
				l_Copy.AttachComponent(l_Clone);
			}
			foreach (Transform l_Child in m_Transform.m_Children)
			{
				l_Child.gameObject.CloneHierarchy(l_Copy.m_Transform, a_Copies);
			}
			return l_Copy;
		}

		/// <summary>
		/// Gives the still-null lists, arrays and serializable classes of a new component's serialized fields empty
		/// instances, as a scene load does.
		/// </summary>
		internal static void FillSerializedDefaults(object a_Target, Type a_Type, int a_Depth)
		{
			for (Type l_Type = a_Type; l_Type != null && l_Type.Assembly != typeof(Object).Assembly && l_Type != typeof(object); l_Type = l_Type.BaseType)
			{
				foreach (FieldInfo l_Field in l_Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(l_Field.IsPublic || l_Field.IsDefined(typeof(SerializeField), false)) || l_Field.IsDefined(typeof(NonSerializedAttribute), false) || l_Field.GetValue(a_Target) != null)
					{
						continue;
					}
					Type l_FieldType = l_Field.FieldType;
					object l_Value = null;
					if (l_FieldType.IsArray)
					{
						l_Value = Array.CreateInstance(l_FieldType.GetElementType(), 0);
					}
					else if (l_FieldType.IsGenericType && l_FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						l_Value = Activator.CreateInstance(l_FieldType);
					}
					else if (l_FieldType.IsClass && l_FieldType.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(l_FieldType) && !typeof(Delegate).IsAssignableFrom(l_FieldType) && l_FieldType != typeof(string) && a_Depth < 7)
					{
						l_Value = Activator.CreateInstance(l_FieldType, true);
						FillSerializedDefaults(l_Value, l_FieldType, a_Depth + 1);
					}
					if (l_Value != null)
					{
						l_Field.SetValue(a_Target, l_Value);
					}
				}
			}
		}
	}
}
