using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world: nothing in the scene, no saves, fresh message hubs and the
/// current locations read again.
/// </summary>
public abstract class World
{
	protected World()
	{
		Host.Reset();
		foreach (System.Type l_Hub in new System.Type[] { typeof(MessageManager), typeof(ExampleMessageManager) })
		{
			foreach (FieldInfo l_Field in l_Hub.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				l_Field.SetValue(null, System.Activator.CreateInstance(l_Field.FieldType));
			}
		}
		CurrentLocationsStorage.Load();
	}

	/// <summary>
	/// Saves the status of a level of map 1 in the current slot.
	/// </summary>
	protected static void SetStatus(int a_Level, MapLocationStatusEnum a_Status)
	{
		new LevelStatusStorage(CurrentLocationsStorage.CurrentSlot, 1, a_Level).LevelStatus = a_Status;
	}

	/// <summary>
	/// Runs the lines through the example's driver, one frame each.
	/// </summary>
	protected static void Run(Driver a_Driver, params string[] a_Lines)
	{
		foreach (string l_Line in a_Lines)
		{
			a_Driver.Run(l_Line);
		}
	}

	/// <summary>
	/// The texts (or, for unnamed controls, the control names) of the controls of that kind drawn last frame.
	/// </summary>
	protected static List<string> Drawn(string a_Kind)
	{
		return Host.gui.FindAll(l_Record => l_Record.kind == a_Kind).ConvertAll(l_Record => l_Record.text.Length > 0 ? l_Record.text : l_Record.controlName);
	}

	/// <summary>
	/// The name of the focused control drawn last frame, or null.
	/// </summary>
	protected static string Focused()
	{
		GUIRecord l_Record = Host.gui.Find(l_Candidate => l_Candidate.isFocused);
		return l_Record == null ? null : l_Record.controlName;
	}

	/// <summary>
	/// The names of the clips played since the given count of sounds.
	/// </summary>
	protected static List<string> SoundsSince(int a_Count)
	{
		return Host.sounds.GetRange(a_Count, Host.sounds.Count - a_Count).ConvertAll(l_Sound => l_Sound.clip == null ? null : l_Sound.clip.name);
	}

	/// <summary>
	/// A collision with one contact, as the engine would report it.
	/// </summary>
	protected static Collision Contact(Collider a_Other, Vector3 a_Point, Vector3 a_Normal, Vector3 a_Velocity = default(Vector3))
	{
		Collision l_Collision = new Collision();
		l_Collision.collider = a_Other;
		l_Collision.relativeVelocity = a_Velocity;
		ContactPoint l_Contact = new ContactPoint();
		l_Contact.point = a_Point;
		l_Contact.normal = a_Normal;
		l_Collision.contacts = new ContactPoint[] { l_Contact };
		return l_Collision;
	}

	/// <summary>
	/// Fails on any error or exception the game logged.
	/// </summary>
	protected static void AssertNoErrors()
	{
		Assert.DoesNotContain(Host.log, l_Line => l_Line.StartsWith("Error: Exception"));
	}
}
