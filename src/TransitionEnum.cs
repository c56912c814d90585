/// <summary>
/// Four transition shapes, each pairing a linear or smooth start with an end.
/// </summary>
public enum TransitionEnum
{
	LinearInOut,
	SmoothInOut,
	LinearInSmoothOut,
	SmoothInLinearOut,
}
