/*
 * Adds an on-screen toggle button that makes a character controller crouch or stand. On each OnGUI
 * call the controller height eases toward 40% of its starting height or back to full height. The
 * transform moves by half of each height change.
 */
using UnityEngine;

[System.Serializable]
public class CrouchScript : MonoBehaviour {

	private CharacterController ch;
	private float height;
	private Transform tr;
	private bool isCrouching;
	private float h;
	public Texture btnTexture;
	public int x= 10;
	public int y= 10;
	public int a= 50;
	
	public virtual void Start() {
		// Lays the button out from the screen size. For 1024x768 this gives x=184, y=672 and a
		// side of 92 pixels.
		x= (int)(Screen.width * 0.18f);
		y= (int)(Screen.height * 0.875f);
		a= (int)(Screen.height * 0.12f);
		ch= (CharacterController)GetComponent(typeof(CharacterController));
		height= ch.height;
		tr= transform;
	}
	
	public virtual void OnGUI() {
		if (GUI.Button(new Rect(x, y, a, a), btnTexture)) isCrouching= (isCrouching) ? false : true;
		if (isCrouching) h= height * 0.4f;
		if (!isCrouching) h= height;
		float oldHeight= ch.height;
		ch.height= Mathf.Lerp(ch.height, h, 5 * Time.deltaTime);
		// If the height shrinks from 2.0 to 1.9, the object drops by 0.05, so half the height
		// change is absorbed at each end.
		float offsetHeight= tr.position.y+(ch.height-oldHeight) / 2;
		tr.position= new Vector3(tr.position.x, offsetHeight, tr.position.z);
	}
	
	public virtual void Main() {
	}
}
