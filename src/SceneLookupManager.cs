/*
 * Persistent singleton that turns map and level numbers into build scene indices. Map and level
 * numbers start at 1 and index mapScenes, and each map's levelScenes, at the number minus 1. Map
 * and level loads prepare MusicManager, then record and save the destination in
 * CurrentLocationsStorage, start a camera fade-out, wait until it ends and load the scene. Loading
 * the main menu skips the storage step. The lookup methods report whether a scene index is a
 * level, or a map or the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneLookupManager : MonoBehaviour 
{
    public int mapSelectorSceneIndex;
    public int mainMenuIndex;
						
    public List<MapScene> mapScenes;

    private static SceneLookupManager s_Instance = null;
    public static SceneLookupManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    public void LoadMapSelector()
    {
        Application.LoadLevel(mapSelectorSceneIndex);
    }
				
    public void LoadMainMenu()
    {
        StartCoroutine(InternalLoadMainMenu());
    }
				
    protected IEnumerator InternalLoadMainMenu()
    {
        MusicManager.Instance.PrepareToLoadMap();

        CameraFadeManager.Instance.FadeOut();

        // The fade is polled once per frame, so the scene only loads after the fade has finished.
        while (CameraFadeManager.Instance.IsFading)
        {
            yield return null;
        }

        Application.LoadLevel(mainMenuIndex);
    }
				
    public void LoadMap(int a_Map)
    {
        StartCoroutine(InternalLoadMap(a_Map));
    }
				
    protected IEnumerator InternalLoadMap(int a_Map)
    {
        MusicManager.Instance.PrepareToLoadMap();

        int l_MapIndex = a_Map - 1;

        // If the map differs from the stored one, its level resets to 1, and Save writes that 1
        // for the map.
        CurrentLocationsStorage.CurrentMap = a_Map;
        CurrentLocationsStorage.Save();

        CameraFadeManager.Instance.FadeOut();

        while (CameraFadeManager.Instance.IsFading)
        {
            yield return null;
        }

        Application.LoadLevel(mapScenes[l_MapIndex].mapSceneIndex);
    }
				
    public void LoadLevel(int a_Map, int a_Level)
    {
        StartCoroutine(InternalLoadLevel(a_Map, a_Level));
    }
				
    protected IEnumerator InternalLoadLevel(int a_Map, int a_Level)
    {
        MusicManager.Instance.PrepareToLoadLevel();

        // The map must be set before the level, because a map change resets the level to 1.
        CurrentLocationsStorage.CurrentMap = a_Map;
        CurrentLocationsStorage.CurrentLevel = a_Level;
        CurrentLocationsStorage.Save();

        CameraFadeManager.Instance.FadeOut();

        while (CameraFadeManager.Instance.IsFading)
        {
            yield return null;
        }

        int l_MapIndex = a_Map - 1;
        int l_LevelIndex = a_Level - 1;

        // Map 2, level 3 reads mapScenes[1].levelScenes[2].
        int l_SceneIndex = mapScenes[l_MapIndex].levelScenes[l_LevelIndex].levelSceneIndex;
        Application.LoadLevel(l_SceneIndex);
    }
				
    public bool IsSceneALevel(int a_Scene)
    {
        bool l_IsLevel = false;

        foreach (var l_MapScene in mapScenes)
        {
            foreach (var l_LevelScene in l_MapScene.levelScenes)
            {
                if (l_LevelScene.levelSceneIndex == a_Scene)
                {
                    l_IsLevel = true;
                    break;
                }
            }

            if (l_IsLevel)
            {
                break;
            }
        }

        return l_IsLevel;
    }

    public bool IsSceneAMap(int a_Scene)
    {
        bool l_IsMap = false;

        foreach (var l_MapScene in mapScenes)
        {
            if (l_MapScene.mapSceneIndex == a_Scene)
            {
                l_IsMap = true;
                break;
            }
        }

        // The main menu counts as a map scene here.
        if (a_Scene == mainMenuIndex)
        {
            l_IsMap = true;
        }

        return l_IsMap;
    }

    protected void Awake()
    {
        // The first instance survives scene loads; any later copy, such as one in a reloaded
        // scene, destroys its own game object.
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
}
