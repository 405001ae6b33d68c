/*
 * Declares a serializable GameType enum; an unset field holds Undefined, its first member.
 */
using UnityEngine;
using System;

[Serializable]
public enum GameType
{
	Undefined,
	FirstPerson,
	ThirdPerson,
}
