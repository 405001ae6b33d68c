/*
 * Declares a serializable ConstraintAxis enum that names one axis: X, Y or Z.
 */
using UnityEngine;
using System;

[Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z
}
