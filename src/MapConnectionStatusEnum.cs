/// <summary>
/// Three connection states, Locked, Unlocking and Unlocked, listed in that order.
/// </summary>
public enum MapConnectionStatusEnum
{
	Locked,
	Unlocking,
	Unlocked,
}
