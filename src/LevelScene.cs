/// <summary>
/// Serializable holder of one level's scene index, stored in MapScene level lists.
/// </summary>
[System.Serializable]
public class LevelScene
{
    public int levelSceneIndex;
}
