/*
 * Declares a serializable Target enum with four members, ending with EnemyWeapon.
 */
using UnityEngine;
using System;

[Serializable]
public enum Target {CameraAimTarget, CameraFixedTarget, CustomTarget, EnemyWeapon}
