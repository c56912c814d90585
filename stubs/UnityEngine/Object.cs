// Stands in for the Unity engine: the base of every engine object (names, destruction, copies, look-ups).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base class of everything the engine holds. A destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		private string m_Name = "";
		internal bool m_IsDestroyed;

		/// <summary>
		/// The object's name; a component shares its GameObject's.
		/// </summary>
		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object a_Object)
		{
			Destroy(a_Object, 0.0f);
		}

		/// <summary>
		/// Destroys the object at the end of the first frame that is a_Delay seconds later.
		/// </summary>
		public static void Destroy(Object a_Object, float a_Delay)
		{
			if ((object)a_Object != null)
			{
				Host.QueueDestroy(a_Object, Time.time + a_Delay);
			}
		}

		/// <summary>
		/// Keeps the object's root through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object a_Object)
		{
			GameObject l_GameObject = a_Object as GameObject;
			if (a_Object is Component)
			{
				l_GameObject = ((Component)a_Object).gameObject;
			}
			if (l_GameObject != null)
			{
				l_GameObject.transform.root.gameObject.m_KeepOnLoad = true;
			}
		}

		/// <summary>
		/// Copies a GameObject (or a component's GameObject) with its children and components into the scene, active.
		/// </summary>
		public static Object Instantiate(Object a_Original)
		{
			GameObject l_Source = a_Original as GameObject ?? ((Component)a_Original).gameObject;
			return Instantiate(a_Original, l_Source.transform.position, l_Source.transform.rotation);
		}

		/// <summary>
		/// Instantiate, placed at a_Position with a_Rotation before the copy awakes.
		/// </summary>
		public static Object Instantiate(Object a_Original, Vector3 a_Position, Quaternion a_Rotation)
		{
			GameObject l_Source = a_Original as GameObject ?? ((Component)a_Original).gameObject;
			Dictionary<Object, Object> l_Copies = new Dictionary<Object, Object>();
			GameObject l_Copy = l_Source.CloneHierarchy(null, l_Copies);
			foreach (KeyValuePair<Object, Object> l_Pair in l_Copies)
			{
				if (l_Pair.Key is Component && !(l_Pair.Key is Transform))
				{
					CopyFields(l_Pair.Key, l_Pair.Value, l_Pair.Key.GetType(), l_Copies, 0);
				}
			}
			l_Copy.name = l_Source.name + "(Clone)";
			l_Copy.transform.position = a_Position;
			l_Copy.transform.rotation = a_Rotation;
			l_Copy.SetActive(true);
			return l_Copies[a_Original];
		}

		/// <summary>
		/// The first live object of the type on an active GameObject, or null.
		/// </summary>
		public static Object FindObjectOfType(Type a_Type)
		{
			Object[] l_Found = FindObjectsOfType(a_Type);
			return l_Found.Length > 0 ? l_Found[0] : null;
		}

		/// <summary>
		/// Every live object of the type on an active GameObject, in an array of that element type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type a_Type)
		{
			List<Object> l_Found = new List<Object>();
			foreach (GameObject l_GameObject in Host.s_GameObjects)
			{
				if (l_GameObject.m_IsDestroyed || !l_GameObject.activeInHierarchy)
				{
					continue;
				}
				if (a_Type.IsInstanceOfType(l_GameObject))
				{
					l_Found.Add(l_GameObject);
				}
				foreach (Component l_Component in l_GameObject.m_Components)
				{
					if (a_Type.IsInstanceOfType(l_Component))
					{
						l_Found.Add(l_Component);
					}
				}
			}
			Array l_Array = Array.CreateInstance(a_Type, l_Found.Count);
			for (int i = 0; i < l_Found.Count; ++i)
			{
				l_Array.SetValue(l_Found[i], i);
			}
			return (Object[])l_Array;
		}

		/// <summary>
		/// True when both are null or destroyed, or both are the same live object.
		/// </summary>
		public static bool operator ==(Object a_Left, Object a_Right)
		{
			bool l_LeftNull = (object)a_Left == null || a_Left.m_IsDestroyed;
			bool l_RightNull = (object)a_Right == null || a_Right.m_IsDestroyed;
			if (l_LeftNull || l_RightNull)
			{
				return l_LeftNull && l_RightNull;
			}
			return ReferenceEquals(a_Left, a_Right);
		}

		/// <summary>
		/// The opposite of ==.
		/// </summary>
		public static bool operator !=(Object a_Left, Object a_Right)
		{
			return !(a_Left == a_Right);
		}

		/// <summary>
		/// True for a live object.
		/// </summary>
		public static implicit operator bool(Object a_Object)
		{
			return a_Object != null;
		}

		/// <summary>
		/// Reference equality, with a destroyed object equal to null.
		/// </summary>
		public override bool Equals(object a_Other)
		{
			return this == (a_Other as Object);
		}

		/// <summary>
		/// Identity hash.
		/// </summary>
		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// The name and the type.
		/// </summary>
		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		/// <summary>
		/// Copies into a_Target the fields Unity's serializer keeps (all of an engine component's own fields), pointing
		/// references into the copied hierarchy and copying lists, arrays and serializable classes.
		/// </summary>
		internal static void CopyFields(object a_Source, object a_Target, Type a_Type, Dictionary<Object, Object> a_Copies, int a_Depth)
		{
			for (Type l_Type = a_Type; l_Type != null && l_Type != typeof(Component) && l_Type != typeof(Behaviour) && l_Type != typeof(MonoBehaviour) && l_Type != typeof(object); l_Type = l_Type.BaseType)
			{
				bool l_IsEngineType = l_Type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo l_Field in l_Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (l_IsEngineType || l_Field.IsPublic || l_Field.IsDefined(typeof(SerializeField), false))
					{
						if (!l_Field.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(l_Field.FieldType))
						{
							l_Field.SetValue(a_Target, CopyValue(l_Field.GetValue(a_Source), a_Copies, a_Depth));
						}
					}
				}
			}
		}

		private static object CopyValue(object a_Value, Dictionary<Object, Object> a_Copies, int a_Depth)
		{
			Object l_Object = a_Value as Object;
			if ((object)l_Object != null)
			{
				Object l_Copy;
				return a_Copies.TryGetValue(l_Object, out l_Copy) ? l_Copy : a_Value;
			}
			if (a_Value == null || a_Depth > 6)
			{
				return a_Value;
			}
			Type l_Type = a_Value.GetType();
			if (l_Type.IsArray)
			{
				Array l_Array = (Array)((Array)a_Value).Clone();
				for (int i = 0; i < l_Array.Length; ++i)
				{
					l_Array.SetValue(CopyValue(l_Array.GetValue(i), a_Copies, a_Depth + 1), i);
				}
				return l_Array;
			}
			if (l_Type.IsGenericType && l_Type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l_List = (IList)Activator.CreateInstance(l_Type);
				foreach (object l_Item in (IList)a_Value)
				{
					l_List.Add(CopyValue(l_Item, a_Copies, a_Depth + 1));
				}
				return l_List;
			}
			if (l_Type.IsClass && l_Type.IsDefined(typeof(SerializableAttribute), false) && !(a_Value is string) && !(a_Value is Delegate))
			{
				object l_Clone = Activator.CreateInstance(l_Type, true);
				CopyFields(a_Value, l_Clone, l_Type, a_Copies, a_Depth + 1);
				return l_Clone;
			}
			return a_Value;
		}
	}
}
