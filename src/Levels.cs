/*
 * Serializable record for one level: its name, done flag, description, thumbnail and load-fade
 * texture.
 */
using UnityEngine;

[System.Serializable]
public class Levels
{
	public string level = "Level01";
	public bool levelDone;
	
	public string levelDescription = "Tiberius Station";
	public Texture levelThumbnail;

	public Texture2D loadFadeTexture;
}
