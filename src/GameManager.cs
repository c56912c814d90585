/*
 * Persistent singleton that reloads the current scene after a death. It switches the level to
 * FadingOut, waits for CameraFadeManager to finish fading out, resets data in LevelDataManager,
 * then reloads. A section reload keeps checkpoint progress and sets LevelSectionReloaded, which
 * LevelManager reads after the load to decide whether to keep the running time.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
	protected int m_PreviousScene;
	protected bool m_LevelSectionReloaded;
	
	protected void OnLevelWasLoaded(int a_Level)
	{
		// Only a different scene resets level data; reloading the same scene keeps checkpoint
		// progress. A second instance, which destroys itself in Awake, resets nothing.
		if(s_Instance == this && Application.loadedLevel != m_PreviousScene)
		{
			m_PreviousScene = Application.loadedLevel;
			m_LevelSectionReloaded = false;
			LevelDataManager.Instance.ReloadLevelData();
		}
	}

	#region instance singleton
	
	static GameManager s_Instance = null;
	public static GameManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}

	#endregion

	#region level reseting
	
	public bool LevelSectionReloaded 
	{
		get
		{
			return m_LevelSectionReloaded;
		}
	}
	
	public void ReloadLevelSection()
	{
		// At checkpoint 0 there is no section to return to, so a full reload is done instead.
		if(LevelDataManager.Instance.CheckPointIndex == 0)
		{
			ReloadLevel();
		}
		else
		{
			m_LevelSectionReloaded = true;
			StartCoroutine(InternalReloadLevelSection());
		}
	}

	protected IEnumerator InternalReloadLevelSection()
	{
		MusicManager.Instance.PrepareToLoadLevel();
		
		// Setting FadingOut also makes LevelManager ignore further deaths, so only one reload runs
		// at a time.
		LevelManager.Instance.LevelState = LevelStateEnum.FadingOut;
		
		CameraFadeManager.Instance.FadeOut();
		while(CameraFadeManager.Instance.IsFading)
		{
			yield return null;
		}
		
		// Data is reset before the load, so counts start from zero when the reloaded scene begins.
		LevelDataManager.Instance.ReloadLevelSectionData();
		
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void ReloadLevel()
	{
		m_LevelSectionReloaded = false;
		StartCoroutine(InternalReloadLevel());
	}
	
	protected IEnumerator InternalReloadLevel()
	{
		MusicManager.Instance.PrepareToLoadLevel();
				
		LevelManager.Instance.LevelState = LevelStateEnum.FadingOut;
		
		CameraFadeManager.Instance.FadeOut();
		while(CameraFadeManager.Instance.IsFading)
		{
			yield return null;
		}
		
		LevelDataManager.Instance.ReloadLevelData();
		
		Application.LoadLevel(Application.loadedLevel);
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
