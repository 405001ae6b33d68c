/*
 * Declares a serializable FireMode enum (semi, auto), distinct from the lowercase fireMode enum in
 * WeaponProjectile.cs.
 */
using UnityEngine;
using System;

[Serializable]
public enum FireMode
{
	semi,
	auto,
}
