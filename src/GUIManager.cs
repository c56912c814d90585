/*
 * A singleton that survives scene loads. It hands out increasing window IDs and holds a
 * mouse-over-GUI flag that LateUpdate clears every frame, so the flag is true only when code sets
 * it during that frame. Any later copy destroys its own GameObject.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	public bool isMouseOverGUI = false;

	public float border = 20.0f;		// should be > 0.0
	public float space = 5.0f; 			// should be > 0.0
	
	protected int m_LastWindowID = 0;

	private static GUIManager s_Instance = null;
	public static GUIManager Instance
	{
		get {return s_Instance;}
	}

	public int NewWindowID()
	{
		// IDs start at 1 and increase by one for each call.
		m_LastWindowID += 1;
		return m_LastWindowID;
	}
	
	
	protected void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	protected void LateUpdate()
	{
		isMouseOverGUI = false;
	}
	
}
