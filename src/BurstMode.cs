/*
 * Declares a serializable BurstMode enum with three members: Single, Burst and Auto.
 */
using UnityEngine;
using System;

[Serializable]
public enum BurstMode
{
	Single,
	Burst,
	Auto,
}
