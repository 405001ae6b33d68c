using System;
using UnityEngine;

[Serializable]
public class CameraSwitch : MonoBehaviour
{
	public Camera camera1;

	public Joystick1 CamswitchButton;

	public Camera camera2;

	private bool cameraSwitch;

	public CameraSwitch()
	{
		cameraSwitch = true;
	}

	public virtual void Update()
	{
		// One swap a tap, on the frame the finger lifts. The two cameras are always left in opposite
		// states.
		if (CamswitchButton.tapCount >= 1 && !CamswitchButton.IsFingerDown())
		{
			cameraSwitch = !cameraSwitch;
			camera1.enabled = cameraSwitch;
			camera2.enabled = !cameraSwitch;
		}
	}

	public virtual void Main()
	{
	}
}
