/*
 * Declares a serializable ControlState enum of seven touch, movement and camera states; it
 * defaults to WaitingForFirstTouch.
 */
using UnityEngine;
using System;

[Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
