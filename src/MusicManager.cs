/*
 * Persistent singleton that plays menuMusic on map scenes and a random clip from levelSongs on
 * level scenes. A switch fades the shared volume out, stops the source, waits pauseAfterFadeOut
 * seconds, then starts the new clip. m_SceneType records which kind of scene is playing, so a
 * request for the same kind, such as reloading a level, leaves the song running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour 
{
	public AudioClip menuMusic;
	
	public List<AudioClip> levelSongs;
	
	public float fadeOutTime = 0.1f;
	
	public float pauseAfterFadeOut = 0.2f;
	
	public TransitionEnum transition;
	
	protected TransitionDelegate m_TransitionDelegate;
	
	protected AudioSource m_AudioSource;
	
	protected AudioVolumeController m_AudioVolumeController;
	
	protected SceneType m_SceneType;
	
	/// <summary>
	/// Set while a fade out runs, with the volume it started from, so a fade that is cut off by a
	/// newer request does not leave the volume lowered.
	/// </summary>
	protected bool m_IsFadingOut;
	protected float m_VolumeBeforeFadeOut;
	
	#region instance singleton
	
	static MusicManager s_Instance = null;
	public static MusicManager Instance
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
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	protected void Start()
	{
		m_AudioSource = GetComponent<AudioSource>();
		m_AudioVolumeController = GetComponent<AudioVolumeController>();
		
		m_TransitionDelegate = Transition.GetTransitionDelegate(transition);

		StartCoroutine(DelayedPlayback());
	}
	
	protected IEnumerator DelayedPlayback()
	{
		// Waits two frames before choosing music for the first scene; a scene that is neither a
		// map nor a level starts no music.
		yield return null;
		yield return null;
		
		int l_CurrentScene = Application.loadedLevel;
		if(SceneLookupManager.Instance.IsSceneAMap(l_CurrentScene))
		{
			PrepareToLoadMap();
		}
		else if(SceneLookupManager.Instance.IsSceneALevel(l_CurrentScene))
		{
			PrepareToLoadLevel();
		}
	}
	
	public void PrepareToLoadMap()
	{
		if(m_SceneType != SceneType.Map)
		{
			// m_SceneType changes only when the new clip starts, so an interrupted switch does not
			// block a later request for the same kind.
			StopAllCoroutines();
			StartCoroutine(InternalPrepareToLoadMap());
		}
	}
	
	public void PrepareToLoadLevel()
	{
		if(m_SceneType != SceneType.Level)
		{
			StopAllCoroutines();
			StartCoroutine(InternalPrepareToLoadLevel());
		}
	}
	
	protected IEnumerator InternalPrepareToLoadMap()
	{
		yield return StartCoroutine(FadeOut());
		
		m_AudioSource.Stop();
		// WaitForSeconds uses scaled time, unlike the fade.
		yield return new WaitForSeconds(pauseAfterFadeOut);

		m_AudioSource.clip = menuMusic;
		m_AudioSource.Play();
		
		m_SceneType = SceneType.Map;
	}
	
	protected IEnumerator InternalPrepareToLoadLevel()
	{
		yield return StartCoroutine(FadeOut());
		
		m_AudioSource.Stop();
		yield return new WaitForSeconds(pauseAfterFadeOut);
		
		// The integer Range excludes its upper bound, so every song can be picked; levelSongs must
		// not be empty.
		int l_SongIndex = Random.Range(0, levelSongs.Count);
		m_AudioSource.clip = levelSongs[l_SongIndex];
		m_AudioSource.Play();
		
		m_SceneType = SceneType.Level;
	}
	
	protected IEnumerator FadeOut()
	{
		// Fades the shared volume then restores it, so the user's setting survives the fade. A fade
		// that follows a cut-off one starts from the volume that one started from.
		if(!m_IsFadingOut)
		{
			m_VolumeBeforeFadeOut = AbstractAudioVolumeManager.Instance.Volume;
			m_IsFadingOut = true;
		}
		float l_StartVolume = m_VolumeBeforeFadeOut;
				
		// With fadeOutTime 0.1 the step factor is 10, so a 16 ms frame advances l_Value by 0.16
		// and the fade lasts about seven frames.
		float l_InverseFadeDuration = 1.0f / fadeOutTime;

		float l_Value = 0.0f;
		float l_PreviousTime = Time.realtimeSinceStartup;
		while(l_Value < 1.0f)
		{
			float l_PassedTime = Time.realtimeSinceStartup - l_PreviousTime;
			l_PreviousTime = Time.realtimeSinceStartup;

			l_Value += l_PassedTime * l_InverseFadeDuration;

			float l_CurrentVolume = m_TransitionDelegate(l_StartVolume, 0.0f, l_Value);
			AbstractAudioVolumeManager.Instance.Volume = l_CurrentVolume;
			
			yield return null;
		}
		
		AbstractAudioVolumeManager.Instance.Volume = l_StartVolume;
		m_IsFadingOut = false;
	}
}
