using UnityEngine;

public class LevelStatus
{
	/// <summary>
	/// True while the level's intro plays; the player idles meanwhile.
	/// </summary>
	public static bool introIsPlaying;
}
