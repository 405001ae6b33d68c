using UnityEngine;

/// <summary>
/// Whether the camera's aim ray is on a target, and whether that target is too close to fire at.
/// </summary>
public class CameraAimTargets
{
	public static bool aimed;
	public static bool tooClose;
}
