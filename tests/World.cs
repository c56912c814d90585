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
	/// Fails on any error or exception the game logged.
	/// </summary>
	protected static void AssertNoErrors()
	{
		Assert.DoesNotContain(Host.log, l_Line => l_Line.StartsWith("Error: Exception"));
	}
}
