using UnityEngine;

/// <summary>
/// Holds the shared styles; menus read Instance in Start, so this Awake must run before them.
/// </summary>
public class ExampleMenuStyleManager : MonoBehaviour
{
	public GUIStyle buttonStyle;
	public GUIStyle labelStyle;
	public GUIStyle sliderStyle;
	public GUIStyle sliderThumbStyle;
	public GUIStyle toggleStyle;

	// Singleton stuff...
	private static ExampleMenuStyleManager s_Instance = null;
	public static ExampleMenuStyleManager Instance
	{
		get {return s_Instance;}
	}

	
	protected void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
		}
		else
		{
			// Only the first instance is kept; there is no DontDestroyOnLoad here.
			Destroy(gameObject);
		}
	}
	
	
}
