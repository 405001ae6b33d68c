/*
 * Declares a serializable FootprintsType enum with two members: Blood and Water.
 */
using UnityEngine;
using System;

[Serializable]
public enum FootprintsType
{
	Blood, 
	Water,
}
