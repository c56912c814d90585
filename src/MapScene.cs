/*
 * Serializable map record pairing a scene index with its levels' scene entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class MapScene
{
    public int mapSceneIndex;
    public List<LevelScene> levelScenes;
}
