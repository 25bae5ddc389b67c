/*
 * Declares a serializable enum with the two values Forward and Backward.
 */
using UnityEngine;

[System.Serializable]
public enum Direction {
	Forward,
	Backward
}
