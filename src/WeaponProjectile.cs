/*
 * Declares two serializable enums, fireMode and preset, whose first member is none and is their
 * default.
 */
using UnityEngine;
using System;

[Serializable]
public enum fireMode
{
	none, 
	semi, 
	auto, 
	burst,
	launcher,
}

[Serializable]
public enum preset
{
	none, 
	shotgunPreset, 
	crysisPreset,
}
