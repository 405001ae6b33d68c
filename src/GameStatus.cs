using UnityEngine;

/// <summary>
/// Settings shared by every scene. The cameras seed the sensitivities for their own game type.
/// </summary>
public class GameStatus
{
	public static GameType gameType;
	public static float mouseSensitivityX = 4.0f;
	public static float mouseSensitivityY = 1.6f;
	public static bool scrollSelectsWeapons;
	/// <summary>
	/// Name of the camera component that shows the pause effect; empty for none.
	/// </summary>
	public static string pauseEffect = "";
}
