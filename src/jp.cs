/*
 * Plays an intro that enables one camera at a time. The first helicopter camera shows for 22
 * seconds, then cameras two to five show for WaitingTime seconds each, and then the player camera
 * takes over. The PlayStart text is visible for one second once the player camera is on, and then
 * the Coins text replaces it.
 */
using UnityEngine;
using System.Collections;

public class jp : MonoBehaviour {
	//Plays an intro sequence through the helicopter cameras, then switches to the player camera
	
	public float WaitingTime = 2f;
	public Camera helicopterCam1;
	public Camera helicopterCam2;
	public Camera helicopterCam3;
	public Camera helicopterCam4;
	public Camera helicopterCam5;
	public Camera fpsCam;
	public GUIText Coins;
	public GUIText PlayStart;

	// Use this for initialization
	IEnumerator Start () {
		// Only the first camera is enabled at the start, and both texts stay hidden until the
		// sequence ends.
		helicopterCam1.enabled = true;
		helicopterCam2.enabled = false;
		helicopterCam3.enabled = false;
		helicopterCam4.enabled = false;
		helicopterCam5.enabled = false;
		fpsCam.enabled = false;
		Coins.guiText.enabled = false;
		PlayStart.guiText.enabled = false;
		
		// With the default WaitingTime of 2, the player camera turns on 22 + 4 × 2 = 30 seconds
		// after Start.
		yield return new WaitForSeconds(22);
		helicopterCam1.enabled = false;
		helicopterCam2.enabled = true;
		helicopterCam3.enabled = false;
		helicopterCam4.enabled = false;
		helicopterCam5.enabled = false;
		fpsCam.enabled = false;
		
		// Each step below disables every camera but one, so only a single view is enabled at any
		// time.
		yield return new WaitForSeconds(WaitingTime);
		helicopterCam1.enabled = false;
		helicopterCam2.enabled = false;
		helicopterCam3.enabled = true;
		helicopterCam4.enabled = false;
		helicopterCam5.enabled = false;
		fpsCam.enabled = false;
		
		yield return new WaitForSeconds(WaitingTime);
		helicopterCam1.enabled = false;
		helicopterCam2.enabled = false;
		helicopterCam3.enabled = false;
		helicopterCam4.enabled = true;
		helicopterCam5.enabled = false;
		fpsCam.enabled = false;
		
		yield return new WaitForSeconds(WaitingTime);
		helicopterCam1.enabled = false;
		helicopterCam2.enabled = false;
		helicopterCam3.enabled = false;
		helicopterCam4.enabled = false;
		helicopterCam5.enabled = true;
		fpsCam.enabled = false;
		
		yield return new WaitForSeconds(WaitingTime);
		helicopterCam1.enabled = false;
		helicopterCam2.enabled = false;
		helicopterCam3.enabled = false;
		helicopterCam4.enabled = false;
		helicopterCam5.enabled = false;
		fpsCam.enabled = true;
		PlayStart.guiText.enabled = true;
		
		// After one more second the start prompt is hidden and the Coins text stays visible.
		yield return new WaitForSeconds(1f);
		Coins.guiText.enabled = true;
		PlayStart.guiText.enabled = false;
		
	}
}
