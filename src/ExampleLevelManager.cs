using UnityEngine;

/// <summary>
/// Communicates which level has to be loaded to the
/// <see cref="LevelLoader"/>.
/// </summary>
public class ExampleLevelManager : MonoBehaviour
{
	#region Properties

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the singleton instance of <see cref="ExampleLevelManager"/>.
	/// </summary>
	/// <value>The singleton instance.</value>
	// -------------------------------------------------------------------
	static private ExampleLevelManager s_Instance = null;
	static public ExampleLevelManager Instance
	{
		get
		{
			return s_Instance;
		}
	}

	#endregion

	//
	// -------------------------------------------------------------------
	/// <summary>
	/// Called when the script instance is used. Sets the singleton.
	/// </summary>
	// -------------------------------------------------------------------
	protected void Awake()
	{
		// A second instance removes its game object and never registers listeners.
		if (s_Instance == null)
		{
			// Set singleton and register message listeners
			s_Instance = this;
			MessageManagerRegistrations();
		}
		else
		{
			// Can only be one manager of the type 'ExampleLevelManager'.
			Destroy(gameObject);
		}
	}
	//
	// -------------------------------------------------------------------
	/// <summary>
	/// Called when the behaviour becomes disabled. Resets the singleton, if it is this instance.
	/// </summary>
	// -------------------------------------------------------------------
	protected void OnDisable()
	{
		// This runs on every disable, not only on destruction, so re-enabling does not restore the
		// instance or the listeners. A second instance that destroys itself in Awake leaves both alone.
		if (s_Instance == this)
		{
			s_Instance = null;

			MessageManagerUnregistrations();
		}
	}

	/// <summary>
	/// Register message listeners.
	/// </summary>
	protected void MessageManagerRegistrations()
	{
	}
	/// <summary>
	/// Unregister message listeners.
	/// </summary>
	protected void MessageManagerUnregistrations()
	{
	}
}
