/*
 * Fades a splash plane's material. Start sets its alpha to 1, and its coroutine turns on fade-in
 * at once, then switches to fade-out after one second. Update shifts the alpha by 0.02 each frame
 * while one of the flags is set.
 */
using UnityEngine;
using System.Collections;

public class jm : MonoBehaviour {
	private bool fadeIn;
	private bool fadeOut;
	
	public Transform splashPlane;
	
	// Use this for initialization
	IEnumerator Start () {
		Color startColor = splashPlane.renderer.material.color;
		startColor.a = 1;
		splashPlane.renderer.material.color = startColor;
		
		yield return new WaitForSeconds(0.0f);
		fadeIn = true;
	
		yield return new WaitForSeconds(1f);
		fadeIn = false;
		// fadeOut stays true after this, so Update keeps lowering the alpha every frame from here
		// on.
		fadeOut = true;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeIn == true)
		{
			Color color = splashPlane.renderer.material.color;
			// The step is per frame rather than scaled by time, so the fade speed follows the
			// frame rate.
			color.a = splashPlane.renderer.material.color.a + 0.02f;
			splashPlane.renderer.material.color = color;
		}
		
		else if(fadeOut == true)
		{
			Color color = splashPlane.renderer.material.color;
			color.a = splashPlane.renderer.material.color.a - 0.02f;
			splashPlane.renderer.material.color = color;
		}
	
	}
}
