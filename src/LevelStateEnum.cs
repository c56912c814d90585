/// <summary>
/// Five level states, from Run through Paused, Finished, Failed and FadingOut.
/// </summary>
public enum LevelStateEnum
{
	Run,
	Paused,
	Finished,
	Failed,
	FadingOut,
}
