/// <summary>
/// Three values, x, y and z, one for each spatial axis.
/// </summary>
public enum AxisEnum
{
	x,
	y,
	z
}
