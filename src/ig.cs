/*
 * Hides the joystick and GUI objects at start and shows them again ten seconds later, using a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ig : MonoBehaviour
{
	
	public GameObject joystick;
	public GameObject gui;

	public virtual IEnumerator  Start (){
	joystick.active = false;
	gui.active = false;
	yield return new WaitForSeconds(10);
	gui.active = true;
	joystick.active = true;
	}
}
