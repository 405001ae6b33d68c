/*
 * Declares a serializable SpawnIf enum; its default, AllCases, comes before six key conditions and
 * ItemFound.
 */
using UnityEngine;
using System;

[Serializable]
public enum SpawnIf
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
