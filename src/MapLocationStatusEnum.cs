/// <summary>
/// Four location states, from Locked through Unlocked and JustCompleted to Completed.
/// </summary>
public enum MapLocationStatusEnum
{
	Locked,
	Unlocked,
	JustCompleted,
	Completed,
}
