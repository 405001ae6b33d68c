/*
 * Plays an intro from the flying camera for 50 seconds, then switches to the first-person camera
 * and shows the joystick.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class d : MonoBehaviour
{
	public Camera flyingCam;

	public Camera fpsCam;

	public GUITexture joystick;

	public virtual IEnumerator Start()
	{
		flyingCam.enabled = true;
		fpsCam.enabled = false;
		joystick.enabled = false;
		yield return new WaitForSeconds(50f);
		flyingCam.enabled = false;
		fpsCam.enabled = true;
		joystick.enabled = true;
	}

	public virtual void Main()
	{
	}
}
