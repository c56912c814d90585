/// <summary>
/// Two sound identifiers, KillSound and HealSound, with no data attached.
/// </summary>
public enum SoundEnum
{
	KillSound,
	HealSound,
}
