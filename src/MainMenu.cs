/*
 * Serializable settings for the main menu: the skin and colors, the fade texture and time, the
 * panel size and title, the GUI style names, the progress bar prefab, the pause effect name, the
 * alternate background, and the credit lines with their icons.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu
{
	public GUISkin guiSkin;
	public Color guiColor = Color.white;
	
	public Color fadeColor = Color.black;
	public Texture2D fadeTexture;
	public float fadeTime = 1.0f;
	
	public float menuWidth = 300;
	public float menuHeight = 300;
	
	public string gameTitle = "Unity Shooter Engine 2.2";

	public string titlesGuiStyle = "mainMenuTitle";
	public string textGuiStyle = "menuText";
	public string backGuiStyle = "background";
	public string loadingTextGuiStyle = "loadingText";

	public GameObject progressBarPrefab;
	public string pauseFilterEffect = "PauseMenuEffect";
	
	public Texture2D alternateBackground;
	
	public string[] credits = new string[] {"Unity Shooter Engine 2.2", "", "Controls:", "WASD, Arrows - move; LMB - Fire/Aim;", "RMB - View down iron sight/optical scope;", "MMB - Zoom; Space - Jump; E - Action;", "1 - 3 - Select weapons/Switch primary/secondary;", "F - Switch primary/secondary; T - Burst Mode;", "R - Reloading; V - Stop aiming; X - Sit/Stand;", "Num+ - Num- - Time control; 0 - Show FPS"};
	public Texture[] creditIcons;

	/// <summary>
	/// These last fields hold runtime state; NonSerialized keeps them out of saved data and out of
	/// the Inspector.
	/// </summary>
	[System.NonSerialized]
	public GameObject progressBar;
	[System.NonSerialized]
	public GUITexture progressBarGUI;
	[System.NonSerialized]
	public Rect	originalPixelRect;
}
