// Stands in for the Unity engine: the attributes the scripts put on their classes and fields.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Adding the component also adds the components named here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required component types.
		/// </summary>
		public Type m_Type0;

		/// <summary>
		/// The second required type, or null.
		/// </summary>
		public Type m_Type1;

		/// <summary>
		/// The third required type, or null.
		/// </summary>
		public Type m_Type2;

		/// <summary>
		/// Requires one component type.
		/// </summary>
		public RequireComponent(Type a_Type)
		{
			m_Type0 = a_Type;
		}

		/// <summary>
		/// Requires two component types.
		/// </summary>
		public RequireComponent(Type a_Type, Type a_Type2)
		{
			m_Type0 = a_Type;
			m_Type1 = a_Type2;
		}
	}

	/// <summary>
	/// A private field the serializer keeps.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
