/// <summary>
/// Two modes, Level and Map, with no data or behaviour attached.
/// </summary>
public enum EggMode
{
	Level,
	Map,
}
