/*
 * Holds the GUI styles the map menus read through Instance; it is not kept across scene loads.
 */
using UnityEngine;

public class MapMenuStyleManager : MonoBehaviour 
{	
	#region styles

	public GUIStyle buttonStyle;
	public GUIStyle labelStyle;
	public GUIStyle sliderStyle;
	public GUIStyle sliderThumbStyle;
	public GUIStyle toggleStyle;
	
	#endregion
	
	#region instance singleton
	
	static MapMenuStyleManager s_Instance = null;
	public static MapMenuStyleManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}
	
	#endregion
	
	protected void Awake()
	{
		// Unity reports a destroyed instance as null, so a copy in a later scene can claim the
		// slot.
		if(s_Instance == null)
		{
			s_Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
