/*
 * Lists the volume curves a Sound can use, including probability variants.
 */
using UnityEngine;

[System.Serializable]
public enum cType {
	S_Curve,
	S_Curve_Probability,
	Exponential,
	OneShot,
	OneShot_Probability,
	Linear
}
