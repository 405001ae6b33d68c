/*
 * Bobs the object's local height along a sine wave while there is horizontal or vertical axis
 * input, scaled by how far the axes are pushed. When input stops, it eases the offset back toward
 * zero. Each frame adds only the change from the previous frame's offset.
 */
using UnityEngine;

[System.Serializable]
public class Headbobber : MonoBehaviour {
	
	public float bobbingSpeed = 0.18f;
	public float bobbingAmount = 0.2f;
	public int settlingRate = 1; // How fast the position is reset when the player is not moving.
	
	private float timer = 0.0f;

	private int translateChange;
	private int lastTranslateChange;
	
	public void Update () {
		
		float waveslice = 0.0f;
		
		// Debug controls
		float horizontal = Input.GetAxis ("Horizontal");
		float vertical = Input.GetAxis ("Vertical");
		
		// No movement: return to the origin
		if (Mathf.Abs(horizontal) == 0 && Mathf.Abs(vertical) == 0) {
			timer = 0.0f; 
		}
		else {
			// The sine is sampled before the timer advances; the timer wraps at 6.28, about one
			// full period, to stay small.
			waveslice = Mathf.Sin(timer);
			timer = timer + bobbingSpeed * Time.deltaTime;
			if (timer > 6.28f) {
				timer = timer - 6.28f;
			}	
		}
		
		if (waveslice != 0){
			// Convert to integer for "hitches" in the motion
			translateChange = (int)(waveslice * bobbingAmount);
			float totalAxes = Mathf.Abs (horizontal) + Mathf.Abs (vertical);
			// Diagonal input can sum past 1, so the scale is clamped; a half push on one axis
			// halves the offset.
			totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f);
			translateChange = (int)(translateChange * totalAxes);
		} else 
			translateChange = (int)Mathf.Lerp(lastTranslateChange, 0, Time.deltaTime * settlingRate);
		
		Vector3 localPosition = transform.localPosition;
		// Adding the difference keeps the applied offset equal to translateChange and leaves other
		// changes to the position in place.
		localPosition.y += translateChange - lastTranslateChange;
		transform.localPosition = localPosition;
		
		lastTranslateChange = translateChange;
	}
}
