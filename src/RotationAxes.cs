/*
 * Declares a serializable RotationAxes enum whose values are pinned explicitly: MouseXAndY 0,
 * MouseX 1, MouseY 2.
 */
using UnityEngine;

[System.Serializable]
public enum RotationAxes {MouseXAndY = 0, MouseX = 1, MouseY = 2}
