/*
 * Keeps one persistent record of the current level run, fed by messages: cherries registered and
 * touched, the last checkpoint index, feather states, and time spent in the Run state. At each new
 * checkpoint it snapshots feather states, so a section reload restores feathers as they were
 * there. A full reload rebuilds them from stored statistics instead. On FinishedMessage it writes
 * a feather bit mask, time, cherry count and level status to storage for the current slot, map and
 * level, then asks KongregateManager to submit completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDataManager : MonoBehaviour, 
IMessageListener<FeatherTouchedMessage>, 
IMessageListener<FinishedMessage>, 
IMessageListener<CheckPointTouchedMessage>, 
IMessageListener<CherryRegisterMessage>, 
IMessageListener<CherryTouchedMessage>, 
IMessageListener<FeatherRegisterMessage>
{
	public int maximumNumberOfFeathers = 3;

	protected int m_PreviousScene;
	
	protected LevelStatisticsStorage m_Storage;
	
	protected float m_PassedTime;
	
	protected int m_CheckPointIndex;

	protected int m_CollectableCount;
	protected int m_CollectedCount;
	
 	/// <summary>
 	/// Holds one entry per feather index, maximumNumberOfFeathers long: each feather's state as of
 	/// the last checkpoint.
 	/// </summary>
 	protected List<FeatherState> m_CheckPointFeatherStates = new List<FeatherState>();
	/// <summary>
	/// Live feathers by feather index. A null slot is either a feather touched since it registered
	/// or padding for an index that never registered.
	/// </summary>
	protected List<Feather> m_ActualFeathers = new List<Feather>();

	protected void OnLevelWasLoaded(int a_Level)
	{
		// Only a scene change creates new storage and resets data, so reloading the same scene
		// keeps checkpoint progress.
		if(m_PreviousScene != Application.loadedLevel)
		{
			m_PreviousScene = Application.loadedLevel;
			m_Storage = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, CurrentLocationsStorage.CurrentMap, CurrentLocationsStorage.CurrentLevel);
			ReloadLevelData();
		}
	}
	
	#region instance singleton
	
	static LevelDataManager s_Instance = null;
	public static LevelDataManager Instance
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
			
			m_Storage = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, CurrentLocationsStorage.CurrentMap, CurrentLocationsStorage.CurrentLevel);
			
			ReloadLevelData();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	protected void MessageManagerRegistrations()
	{
		MessageManager.checkPointTouchedMessage.Register(this);
		MessageManager.cherryRegisterMessage.Register(this);
		MessageManager.cherryTouchedMessage.Register(this);
		MessageManager.featherTouchedMessage.Register(this);
		MessageManager.featherRegisterMessage.Register(this);
		MessageManager.finishedMessage.Register(this);
	}
	
	#region collected and stored data

	public float PassedTime 
	{
		get
		{
			return m_PassedTime;
		}
	}
	
	public int CheckPointIndex
	{
		get
		{
			return m_CheckPointIndex;
		}
	}
	
	public int CollectableCount
	{
		get
		{
			return m_CollectableCount;
		}
	}
	
	public int CollectedCount 
	{
		get
		{
			return m_CollectedCount;
		}
	}
	
	public List<Feather> ActualFeathers 
	{
		get
		{
			return m_ActualFeathers;
		}
	}
	
	public bool IsFeatherWithIndexJustCollected(int a_FeatherIndex)
	{
		return (m_CheckPointFeatherStates[a_FeatherIndex] == FeatherState.JustCollectedInLevel);
	}
	
	protected void Update()
	{
		if(LevelManager.Instance != null && 
			LevelManager.Instance.LevelState == LevelStateEnum.Run)
		{
			// Only Run counts, and deltaTime is scaled, so pauses and fades add no time.
			m_PassedTime += Time.deltaTime;
		}
	}
	
	public void RestartTime()
	{
		m_PassedTime = 0.0f;
	}
	
	public void ReloadLevelData()
	{
		m_CheckPointIndex = 0;
		
		m_CollectableCount = 0;
		m_CollectedCount = 0;
		
		m_CheckPointFeatherStates.Clear();
		for(int i = 0; i < maximumNumberOfFeathers; ++i)
		{
			// Feathers saved as collected start as PreviouslyCollected; all others start as
			// NeverCollected.
			if(m_Storage.IsFeatherAlreadyCollected(i))
			{
				m_CheckPointFeatherStates.Add(FeatherState.PreviouslyCollected);
			}
			else
			{
				m_CheckPointFeatherStates.Add(FeatherState.NeverCollected);
			}
		}
		
		m_ActualFeathers.Clear();
	}
	
	public void ReloadLevelSectionData()
	{
		if(CheckPointIndex == 0)
		{
			ReloadLevelData();
		}
		else
		{
			// The checkpoint index and feather snapshot survive; cherry counts restart from zero
			// for the reloaded scene.
			m_CollectableCount = 0;
			m_CollectedCount = 0;
			
			m_ActualFeathers.Clear();
		}
	}

	#endregion
	
	#region message management interface implementations
	
	public void OnReceiveMessage(CheckPointTouchedMessage a_Message)
	{
		// Touching the current checkpoint again does not retake the snapshot. For a new
		// checkpoint, a slot with no live feather becomes JustCollectedInLevel, and a live feather
		// keeps its own State.
		if(m_CheckPointIndex != a_Message.checkPoint.checkPointIndex)
		{
			for(int i = 0; i < m_CheckPointFeatherStates.Count; ++i)
			{
				Feather l_Feather = null;
				if(i < m_ActualFeathers.Count)
				{
					l_Feather = m_ActualFeathers[i];
				}
				
				FeatherState l_State = (l_Feather == null ? FeatherState.JustCollectedInLevel : l_Feather.State);
				m_CheckPointFeatherStates[i] = l_State;
			}
		}
		m_CheckPointIndex = a_Message.checkPoint.checkPointIndex;
	}
	
	public void OnReceiveMessage(CherryRegisterMessage a_Message)
	{
		m_CollectableCount++;
	}
	
	public void OnReceiveMessage(CherryTouchedMessage a_Message)
	{
		m_CollectedCount++;
	}
	
	public void OnReceiveMessage(FeatherRegisterMessage a_Message)
	{
		// The feather takes its state from the checkpoint snapshot, so featherIndex must be below
		// maximumNumberOfFeathers. The list is padded with nulls until the index fits: index 2 on
		// an empty list adds three nulls, then fills slot 2.
		a_Message.feather.State = m_CheckPointFeatherStates[a_Message.feather.featherIndex];
		while(a_Message.feather.featherIndex + 1 > m_ActualFeathers.Count)
		{
			m_ActualFeathers.Add(null);
		}
		m_ActualFeathers[a_Message.feather.featherIndex] = a_Message.feather;
	}
	
	public void OnReceiveMessage(FeatherTouchedMessage a_Message)
	{
		// Nulling the slot is what marks the feather collected for the checkpoint and finish
		// handlers.
		m_ActualFeathers[a_Message.feather.featherIndex] = null;
	}
	
	public void OnReceiveMessage(FinishedMessage a_Message)
	{
		int l_NewCollectedFeathers = 0;
		for(int i = 0; i < m_ActualFeathers.Count; ++i)
		{
			// Only slots up to the highest registered index are checked. A bit is set for a
			// feather touched this run or one collected before the last checkpoint. With feathers
			// 0 and 2 touched, the mask holds the bits of indexes 0 and 2.
			if(m_ActualFeathers[i] == null || m_CheckPointFeatherStates[i] == FeatherState.JustCollectedInLevel)
			{
				l_NewCollectedFeathers |= LevelStatisticsStorage.BitValueOfFeatherWithIndex(i);
			}
		}
		m_Storage.CollectedFeathers = l_NewCollectedFeathers;
		m_Storage.BestTime = PassedTime;
		m_Storage.NumberOfCollectedCherries = CollectedCount;
		// A level already Completed keeps that status; any other status becomes JustCompleted.
		if(m_Storage.LevelStatus != MapLocationStatusEnum.Completed)
		{
			m_Storage.LevelStatus = MapLocationStatusEnum.JustCompleted;
		}
		
		KongregateManager.Instance.Store();
	}
	
	#endregion
}
