/// <summary>
/// Three entry and exit modes: Linear, Curve and SmoothedCurve, as plain values.
/// </summary>
public enum SplineEntryExitMode
{
	Linear,
	Curve,
	SmoothedCurve,	
}
