/*
 * Each frame, loads a scene by build index as soon as one of three Joystick1 controls reports a
 * tap: levelOne loads 3, levelTwo 4 and back 1. They are checked in that order, so the first match
 * wins.
 */
using UnityEngine;

[System.Serializable]
public class ap : MonoBehaviour {
	
	public Joystick1 levelOne;
	public Joystick1 levelTwo;
	public Joystick1 back;

	
	public void Start () {

	}

	public void Update () {
		if (levelOne.tapCount >= 1) Application.LoadLevel(3);
		if (levelTwo.tapCount >= 1) Application.LoadLevel(4);
		if (back.tapCount >= 1) Application.LoadLevel(1);

	}
}
