/*
 * Runs one level scene and is not kept across scene loads. It holds the level state, which also
 * drives Time.timeScale, and collects spawn points from CheckPointRegisterMessage. It spawns the
 * marble at the spawn point matching the current checkpoint. Start covers the screen; two frames
 * later the marble appears and the screen fades in. A DieMessage asks GameManager for a full or
 * section reload, and a FinishedMessage sets Finished. Escape or P toggles between Run and Paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour, 
IMessageListener<FinishedMessage>, 
IMessageListener<CheckPointRegisterMessage>, 
IMessageListener<DieMessage>
{
	public GameObject marble;
	
	/// <summary>
	/// The default rectangle is 200 units square, spanning -100 to 100 on both axes.
	/// </summary>
	public Rect levelBounds = new Rect(-100.0f, -100.0f, 200.0f, 200.0f);

	protected LevelStateEnum m_LevelState;

	protected LevelStateChangedMessage m_LevelStateChangedMessage = new LevelStateChangedMessage();
	
	protected List<CheckPoint> m_LevelSpawnPoints = new List<CheckPoint>();

	/// <summary>
	/// Clears the singleton and restores time scale so a paused level does not freeze the next
	/// scene. A second instance that destroys itself in Awake leaves the singleton alone.
	/// </summary>
	protected void OnDisable()
	{
		if(s_Instance == this)
		{
			s_Instance = null;
			
			MessageManagerUnregistrations();
		}
		
		Time.timeScale = 1.0f;
	}
	
	#region instance singleton
	
	static LevelManager s_Instance = null;
	public static LevelManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}
	
	#endregion
	
	#region register/unregister messagemanagers
	
	protected void MessageManagerRegistrations()
	{
		MessageManager.checkPointRegisterMessage.Register(this);
		MessageManager.dieMessage.Register(this);
		MessageManager.finishedMessage.Register(this);
	}
	
	protected void MessageManagerUnregistrations()
	{
		MessageManager.checkPointRegisterMessage.Unregister(this);
		MessageManager.dieMessage.Unregister(this);
		MessageManager.finishedMessage.Unregister(this);
	}
	
	#endregion
	
	protected void Awake()
	{
		if(s_Instance == null)
		{
			s_Instance = this;
			
			MessageManagerRegistrations();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	protected void Start()
	{
		// The screen is covered at once, so the scene stays hidden until the delayed fade in.
		CameraFadeManager.Instance.SetNonTransparent();
		
		StartCoroutine(FadeInOneFrameAfterStart());
	}

	protected IEnumerator FadeInOneFrameAfterStart()
	{
		yield return null;
		yield return null;
		
		// After a section reload the timer keeps its value from before the death; otherwise it
		// restarts at zero.
		if(!GameManager.Instance.LevelSectionReloaded)
		{
			LevelDataManager.Instance.RestartTime();
		}
		
		InstantiateMarble();
		
		CameraFadeManager.Instance.FadeIn();
	}
	
	public LevelStateEnum LevelState
	{
		get
		{
			return m_LevelState;
		}
		
		// Paused freezes time with timeScale 0, and every other state restores 1. Each assignment
		// broadcasts a change message, even when the value is unchanged.
		set
		{
			m_LevelState = value;
			
			if(LevelState == LevelStateEnum.Paused)
			{
				Time.timeScale = 0.0f;
			}
			else
			{
				Time.timeScale = 1.0f;
			}
			
			MessageManager.levelStateChangedMessage.SendMessage(m_LevelStateChangedMessage);
		}
	}
	
	public void RegisterLevelSpawnPoint(CheckPoint a_LevelSpawnPoint)
	{
		m_LevelSpawnPoints.Add(a_LevelSpawnPoint);
	}
	
	public CheckPoint LevelSpawnPointWithIndex(int a_Index)
	{
		CheckPoint l_Result = null;
		// A linear search that returns the first spawn point with that index, or null when none
		// matches.
		foreach(CheckPoint l_CheckPoint in m_LevelSpawnPoints)
		{
			if(l_CheckPoint.checkPointIndex == a_Index)
			{
				l_Result = l_CheckPoint;
				break;
			}
		}
		return l_Result;
	}
	
	protected void InstantiateMarble()
	{
		// A spawn point for the current checkpoint must be registered by now, and Camera.main must
		// have SmoothCameraTargetScrolling, or this throws.
		CheckPoint l_LevelSpawnPoint = LevelSpawnPointWithIndex(LevelDataManager.Instance.CheckPointIndex);
		GameObject l_MarbleObject = (GameObject) Instantiate(marble, l_LevelSpawnPoint.transform.position, Quaternion.identity);
		CameraTarget l_CameraTarget = l_MarbleObject.GetComponent<CameraTarget>();
		
		SmoothCameraTargetScrolling l_CameraTargetScrolling = Camera.main.GetComponent<SmoothCameraTargetScrolling>();
		l_CameraTargetScrolling.SetCameraTarget(l_CameraTarget);
	}
	
	#region message implementations
	
	public void OnReceiveMessage(CheckPointRegisterMessage a_Message)
	{
		RegisterLevelSpawnPoint(a_Message.levelSpawnPoint);
	}
	
	public void OnReceiveMessage(DieMessage a_Message)
	{
		// A death during FadingOut is ignored because a reload is already under way.
		if(LevelState != LevelStateEnum.FadingOut)
		{
			if(LevelDataManager.Instance.CheckPointIndex == 0)
			{
				GameManager.Instance.ReloadLevel();
			}
			else
			{
				GameManager.Instance.ReloadLevelSection();
			}
		}
	}

	public void OnReceiveMessage(FinishedMessage a_Message)
	{
		LevelState = LevelStateEnum.Finished;
	}
	
	#endregion
	
	protected void Update()
	{
		// Only Run and Paused react to the keys; every other state ignores them.
		if(LevelState == LevelStateEnum.Run)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
			{
				LevelState = LevelStateEnum.Paused;
			}
		} 
		else if(LevelState == LevelStateEnum.Paused)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
			{
				LevelState = LevelStateEnum.Run;
			}
		}
	}
}
