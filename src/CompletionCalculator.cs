/// <summary>
/// Returns the current slot's completion as a weighted sum of three fractions: collected cherries
/// over 60 per level, collected feathers over 3 per level, and completed levels over all levels.
/// Levels are counted across every map scene. One LevelStatisticsStorage is then re-initialized for
/// each map and level with 1-based indices, and a level counts as completed when its status is
/// Completed or JustCompleted. With the default weights 0.25, 0.25 and 0.5, two levels holding 60
/// cherries, 3 feathers and one completion give 0.25*0.5 + 0.25*0.5 + 0.5*0.5 = 0.5.
/// </summary>
public class CompletionCalculator
{
    public CompletionCalculator()
    {
    }

    public static int cherriesPerLevel = 60;
    public static int feathersPerLevel = 3;

    public static float cherryWeight = 0.25f;
    public static float featherWeight = 0.25f;
    public static float completionWeight = 0.5f;

    public static float CalculateCompletion()
    {
        float completion = 0.0f;

        int numberOfLevels = 0;
        foreach (MapScene scene in SceneLookupManager.Instance.mapScenes)
        {
            numberOfLevels += scene.levelScenes.Count;
        }

        int numberOfPossibleCherries = cherriesPerLevel * numberOfLevels;
        int numberOfPossibleFeathers = feathersPerLevel * numberOfLevels;

        int numberOfCherries = 0;
        int numberOfFeathers = 0;
        int numberOfCompletedLevels = 0;

        int slot = CurrentLocationsStorage.CurrentSlot;
        LevelStatisticsStorage statistics = new LevelStatisticsStorage(slot, 1, 1);

        for (int mapScene = 1; mapScene <= SceneLookupManager.Instance.mapScenes.Count; mapScene++)
        {
            MapScene scene = SceneLookupManager.Instance.mapScenes[mapScene - 1];
            for (int levelScene = 1; levelScene <= scene.levelScenes.Count; levelScene++)
            {
                statistics.Initialize(slot, mapScene, levelScene);
                if (statistics.LevelStatus == MapLocationStatusEnum.Completed
                    || statistics.LevelStatus == MapLocationStatusEnum.JustCompleted)
                {
                    numberOfCompletedLevels++;
                }

                numberOfCherries += statistics.NumberOfCollectedCherries;
                numberOfFeathers += statistics.NumberOfCollectedFeathers();
            }
        }

        float completionCherries = numberOfCherries / (float)numberOfPossibleCherries;
        float completionFeathers = numberOfFeathers / (float)numberOfPossibleFeathers;
        float completionLevels = numberOfCompletedLevels / (float)numberOfLevels;

        completion = cherryWeight * completionCherries
        + featherWeight * completionFeathers
        + completionWeight * completionLevels;

        return completion;
    }
}
