/// <summary>
/// Three scene kinds: None, Map and Level, with None listed first.
/// </summary>
public enum SceneType
{
	None,
	Map,
	Level,
}
