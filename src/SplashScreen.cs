/*
 * Fades a splash plane in and then out through its material alpha, then loads the level at build
 * index 1.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
    public Transform splashPlane;
	
	private bool fadeIn;
	private bool fadeOut;
	
	public IEnumerator Start () {
        Color color = splashPlane.renderer.material.color;
        color.a = 0;
        splashPlane.renderer.material.color = color;
        yield return new WaitForSeconds(1);

		fadeIn = true;
		yield return new WaitForSeconds(2);
		fadeIn = false;
		fadeOut = true;
	}
	
	public void Update(){
		// Alpha steps by 0.01 per frame, so the fade speed follows the frame rate. At 60 fps the
		// two-second fade-in adds about 1.2, and the fade-out runs until alpha drops back to 0.
		if (fadeIn == true) {
            Color color = splashPlane.renderer.material.color;
            color.a += 0.01f;
            splashPlane.renderer.material.color = color;
		} else if (fadeOut == true) {
            Color color = splashPlane.renderer.material.color;
            color.a -= 0.01f;
            splashPlane.renderer.material.color = color;
            if (splashPlane.renderer.material.color.a <= 0) Application.LoadLevel (1);
		}
	}
}
