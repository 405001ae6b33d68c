/*
 * Declares a serializable RespawnIf enum whose eight members match those of SpawnIf one for one.
 */
using UnityEngine;
using System;

[Serializable]
public enum RespawnIf
{
	AllCases,
	PlayerHasFirstKey,
	PlayerUsedFirstKey,
	PlayerHasSecondKey,
	PlayerUsedSecondKey,
	PlayerHasThirdKey,
	PlayerUsedThirdKey,
	ItemFound,
}
