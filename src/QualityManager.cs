/*
 * Keeps one persistent instance across scene loads and destroys any later copy; its enable and
 * message-registration hooks do nothing.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour 
{
	protected void OnEnable()
	{
	}
	
	#region instance singleton
	
	static QualityManager s_Instance = null;
	public static QualityManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}

	#endregion

	protected void Awake()
	{
		if(s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
			
			MessageManagerRegistrations();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	protected void MessageManagerRegistrations()
	{
	}
}
