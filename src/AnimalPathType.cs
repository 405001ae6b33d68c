/*
 * Declares a serializable AnimalPathType enum: None, Internal or AStar, with None as default.
 */
using UnityEngine;
using System;

[Serializable]
public enum AnimalPathType
{
	None,
	Internal,
	AStar,
}
