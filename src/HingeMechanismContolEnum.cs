using UnityEngine;

// Enumeration for hinge mechanism input options.
public enum HingeMechanismContolEnum
{
	MotorOnOff,
	SpringTargets
}
