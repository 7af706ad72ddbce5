/*
 * Declares rotation fallback modes with fixed values, plus an empty internal GyroControl class.
 */
using UnityEngine;

public enum RotationFallbackType {
	RotationQuaternion = 0,
	OrientationAndAcceleration = 1,
	MagneticField = 2,
	AccelerationOnly = 3,
}

internal class GyroControl {

	
}
