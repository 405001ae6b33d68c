/*
 * Holds three boolean settings that Unity serializes with its owner.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSLeftHand
{
    public bool alwaysSnapHandToWeapon;
    public bool includingJump;
    public bool includingIdle;
}
