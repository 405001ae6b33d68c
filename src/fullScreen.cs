/*
 * Draws a 50-pixel texture button in the top-left corner on every GUI pass, and each click toggles
 * fullscreen mode.
 */
using UnityEngine;

public class fullScreen : MonoBehaviour {
	public Texture btnTexture;
	
	void OnGUI(){
		if(!btnTexture)
		{
			Debug.LogError("Please assign a texture on the inspector");
			return;
		}
		if(GUI.Button(new Rect(10,10,50,50),btnTexture))
		{
			Screen.fullScreen = !Screen.fullScreen;
			Debug.Log("fullscreen");
		}
	}
}
