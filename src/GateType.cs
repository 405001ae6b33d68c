/*
 * Declares a serializable GateType enum; GateOff is the default, and the other four name "all ..."
 * conditions.
 */
using UnityEngine;
using System;

[Serializable]
public enum GateType
{
	GateOff, 
	AllEnemiesKilled, 
	AllItemsFound, 
	AllDoorsOpened, 
	AllObjectsDestroyed,
}
