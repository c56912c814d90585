/// <summary>
/// Four level menu states: Paused, Options, Finished and Failed, no behaviour attached.
/// </summary>
public enum LevelMenuEnum
{
	Paused,
	Options,
	Finished,
	Failed,
}
