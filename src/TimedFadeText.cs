using UnityEngine;

//Make sure our script has an access to Unity GUIText component
[AddComponentMenu ("Shooter Engine/GUI/Timed Fade Text")]
[RequireComponent (typeof (GUIText))]
public class TimedFadeText : MonoBehaviour
{
	//How much time will this text be on the screen before fade
	public float liveTime = 5.0f;
	//How long the fade should last
	public float fadeTime = 2.0f;
	
	//A reference to our text GUI component
	private GUIText gui;
	//Time counter
	private float time;
	//Starting alpha for the text
	private float startAlpha = 1.0f;
	//Are we in the process of fading
	private bool isFading;
	//Used to turn the script on/off
	private bool fade;
	
	/// <summary>
	/// Without a material there is no alpha to fade, so the script disables itself, which stops
	/// Update from touching the missing material.
	/// </summary>
	void Awake ()
	{
		//Get the current GUIText component
		gui = GetComponent<GUIText> ();
		//If there's no material, we can't change the text's alpha value
		if (! gui.material) {
			Debug . Log ("TimedFadeText script requires a material assigned to GUIText component!");
			enabled = false;
		} else {
			//Get the starting alpha value
			startAlpha = gui.material.color.a;
		}
	}
	
	void Update ()
	{
		//If the appropriate function is called, update the time.
		if (fade) {
			// The same counter times both phases: first the live period, then, after being zeroed,
			// the fade. It counts only after Fade has been called.
			time += Time.deltaTime;
		}
		
		//Start fading after a certain amount of time
		if (isFading) {
			//If we are fully faded - reset everything
			if (time >= fadeTime) {
				// The lines below still run this frame. With time back at zero they write
				// startAlpha onto text that is now empty.
				ResetText ();
			}
			//If we still are fading - continue with fading
			float calpha = CalculateAlpha ();
			var ccol = gui.material.color;
			ccol.a = calpha;
			gui.material.color = ccol;
		} else {
			//If the current time is smaller than our time to stay on the screen - exit function
			if (time < liveTime) {
				// Until Fade is called, time stays at zero, so this returns every frame whenever
				// liveTime is above zero.
				return;
			}
			//Start fading in other words
			isFading = true;
			//Reset time counter
			time = 0;
		}
	}
	
	//Call this function to turn the script on 
	public void Fade (string textToDisplay)
	{
		//Get things in order
		ResetText ();
		//Set the text
		gui.text = textToDisplay;
		//Start fading
		fade = true;
	}
	
	//This function just resets everything to default
	public void ResetText ()
	{
		gui.text = string.Empty;
		var ccol = gui.material.color;
		ccol.a = startAlpha;
		gui.material.color = ccol;
		fade = false;
		time = 0;
		isFading = false;
	}
	
	//This function just calculates the current alpha value based on the time
	public float CalculateAlpha ()
	{
		// Example: fadeTime 2 and time 0.5 give t 0.75, so alpha eases from startAlpha toward 0 as
		// time grows.
		float t = Mathf.Clamp01 ((fadeTime - time) / fadeTime);
		return Mathf.SmoothStep (0, startAlpha, t);
	}
}
