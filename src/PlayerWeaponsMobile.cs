using System;
using UnityEngine;

// This script acts 
// similar to those set of weapons sold at the amusement parks.
// The gun fires when you tap and hold your finger on the screen
[System.Serializable]
public class PlayerWeaponsMobile : MonoBehaviour
{
	public Joystick1 shootButton;
	
	// Just in case we're using it for computer and mobile
	// and don't wanna swap this script between them
	public bool computer = false;

    // Just checks for firing if we hold down finger or button
    public virtual void  Update (){
        // shootButton must be assigned. Fire goes out every frame while a touch is held; Fire1
        // counts only when computer is true.
        if ( (shootButton.tapCount >= 1 ) || (Input.GetButton("Fire1") && computer == true ) )
            BroadcastMessage("Fire");

    }
}
