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
		flyingCam.GetComponent<Camera>().enabled = true;
		fpsCam.GetComponent<Camera>().enabled = false;
		joystick.GetComponent<GUITexture>().enabled = false;
		// After 50 seconds of flyover, the first-person camera and the joystick take over.
		yield return new WaitForSeconds(50f);
		flyingCam.GetComponent<Camera>().enabled = false;
		fpsCam.GetComponent<Camera>().enabled = true;
		joystick.GetComponent<GUITexture>().enabled = true;
	}

	public virtual void Main()
	{
	}
}
