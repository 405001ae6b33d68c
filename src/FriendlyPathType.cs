/*
 * Declares a serializable FriendlyPathType enum with the members None, Internal and AStar.
 */
using UnityEngine;
using System;

[Serializable]
public enum FriendlyPathType
{
	None,
	Internal,
	AStar,
}
