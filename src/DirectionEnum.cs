/// <summary>
/// The direction enumeration.
/// </summary>
public enum DirectionEnum
{
	/// <summary>
	/// Left direction, i.e. -x.
	/// </summary>
	Left = 0,

	/// <summary>
	/// Right direction, i.e. +x.
	/// </summary>
	Right = 1,

	/// <summary>
	/// Up direction, i.e. -z.
	/// </summary>
	Up = 2,

	/// <summary>
	/// Down direction, i.e. +z.
	/// </summary>
	Down = 3
};
