/*
 * Declares a serializable Ammo enum with two members: Magazines and Bullets.
 */
using UnityEngine;
using System;

[Serializable]
public enum Ammo
{
	Magazines,
	Bullets,
}
