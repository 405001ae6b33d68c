/*
 * Serializable settings for the in-game menu: its panel size, two GUI style names, and the icon
 * textures for view, sight, stance, fire mode, weapon actions and pause.
 */
using UnityEngine;

[System.Serializable]
public class IngameMenu
{
	public float ingameWidth = 360;
	public float ingameHeight = 120;

	public string buttonsGuiStyle = "ingameMenu";
	public string backGuiStyle = "background";
	
	public Texture fpsView;
	public Texture tpsView;
	public Texture inSight;
	public Texture outOfSight;
	public Texture crouched;
	public Texture standing;
	public Texture singleFireMode;
	public Texture burstFireMode;
	public Texture autoFireMode;
	public Texture privaryMode;
	public Texture secondaryMode;
	public Texture previousWeapon;
	public Texture nextWeapon;
	public Texture dropWeapon;
	public Texture pauseMenu;
}
