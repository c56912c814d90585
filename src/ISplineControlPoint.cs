using UnityEngine;

public interface ISplineControlPoint
{
	// Set and get methods.
	float T { get; set; }
	Vector3 Position { get; set; }
	float TDivisionFactor { get; set; }
}
