/// <summary>
/// Two audio player kinds, Sound and Music; the enum carries no behaviour.
/// </summary>
public enum AudioPlayerEnum
{
	Sound,
	Music,
}
