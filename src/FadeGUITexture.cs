/*
 * Fades the attached GUITexture's alpha between 0 and 0.5, one step per Fade call, using the
 * frame's deltaTime to run down a countdown that both directions share.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Shooter Engine/GUI/Fade GUITexture")]
[RequireComponent (typeof (GUITexture))]
public class FadeGUITexture : MonoBehaviour
{
	public float fadeDuration = 0.5f;
	
	private GUITexture gui;
	private float timeLeft;
	
	public virtual void Awake ()
	{
		gui = GetComponent<GUITexture>();
		timeLeft = fadeDuration;
	}
	
	public virtual void Fade (bool direction)
	{
		// When the target alpha is reached, the countdown resets so the next fade lasts
		// fadeDuration.
		if (direction)
		{
			if (gui.color.a<0.5f)
			{
				timeLeft -= Time.deltaTime;
				float percent = timeLeft/fadeDuration;
				// Example: duration 0.5 and timeLeft 0.25 give percent 0.5, so alpha 0.25.
				float newOpacity = 0.5f-percent*0.5f;
				Color color = gui.color;
				color.a = newOpacity;
				gui.color = color;
			}
			else
				timeLeft = fadeDuration;
		}
		else
		{
			if (gui.color.a>0f)
			{
				timeLeft -= Time.deltaTime;
				float percent = timeLeft/fadeDuration;
				float newOpacity = percent*0.5f;
				Color color = gui.color;
				color.a = newOpacity;
				gui.color = color;
			}
			else
				timeLeft = fadeDuration;
		}
	}
}
