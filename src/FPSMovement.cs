/*
 * Holds serialized input settings: a keyboard toggle, three Joystick references, float tuning
 * values and a default-walk flag that Unity stores.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSMovement
{
    public bool useKeyboard = true;
    public Joystick movementJoystick;
    public Joystick jumpJoystick;
    public Joystick fireJoystick;
    public float maxRotationSpeed = 540;
    public float crouchMultiplier = 0.8f;
    public float walkMultiplier = 0.5f;
    public bool defaultIsWalk = false;
    public float waterMultiplier = 0.6f;
    public float depthToReduceSpeed = 0.6f;
}
