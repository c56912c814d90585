using UnityEngine;

/// <summary>
/// ExampleManager
/// </summary>
public class ExampleManager : MonoBehaviour
{
	#region Properties

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Gets the singleton instance of <see cref="ExampleManager"/>.
	/// </summary>
	/// <value>The singleton instance.</value>
	// -------------------------------------------------------------------
	static private ExampleManager s_Instance = null;
	static public ExampleManager Instance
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
		// The first instance lives across scene loads; duplicates destroy their whole game object.
		if (s_Instance == null)
		{
			// Set singleton
			s_Instance = this;
			// Do not destroy this GameObject
			DontDestroyOnLoad(gameObject);
			// Register message listeners
			MessageManagerRegistrations();
		}
		else
		{
			// Can only be one manager of the type 'ExampleManager'.
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Register message listeners.
	/// </summary>
	protected void MessageManagerRegistrations()
	{
	}
}
