/// <summary>
/// Two map menu screens, Paused and Options, with no behaviour attached.
/// </summary>
public enum MapMenuEnum
{
	Paused,
	Options,
}
