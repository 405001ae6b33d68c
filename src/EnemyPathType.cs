/*
 * Declares a serializable EnemyPathType enum with the same three members as AnimalPathType.
 */
using UnityEngine;
using System;

[Serializable]
public enum EnemyPathType
{
	None,
	Internal,
	AStar,
}
