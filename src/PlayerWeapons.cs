using System;
using UnityEngine;

// This script acts 
// similar to those set of weapons sold at the amusement parks.
// Basically you switch between the weapons until you have the one you want,
// then the gun fires when you click the mouse
[System.Serializable]
public class PlayerWeapons : MonoBehaviour
{
    // Start with the first weapon
    public virtual void  Start (){
        SelectWeapon(0);
    }
    
    // Check for weapon switching if we press the switch keys
    // and check for firing if we hold down the fire button
    public virtual void  Update (){
        // Broadcast every frame while held. Each gun's fireRate sets the actual pace.
        if (Input.GetButton("Fire1"))
            BroadcastMessage("Fire");
        
        if (Input.GetKeyDown("q")){
					BroadcastMessage("ZoomOut");
					SelectWeapon(0);
        }
        else if (Input.GetKeyDown("e")){
					BroadcastMessage("ZoomOut");
					SelectWeapon(1);
				}
    }
    
    // The actual weapon switching code:
    // deactivate all the weapons and then activate
    // only the one we requested
    public virtual void  SelectWeapon ( int index  ){
        // Loop through all the weapons
    	int i = 0;
        // Weapons are the direct children, picked by child order. An index out of range
        // deactivates them all.
        for ( i = 0; i<transform.childCount; i++){
            if (i == index){
                transform.GetChild(i).gameObject.SetActiveRecursively(true);
                // Sent after activation so the selected weapon can receive it, since inactive
                // objects get no broadcasts.
                BroadcastMessage("ChangeUpA");
            }
            else{
                transform.GetChild(i).gameObject.SetActiveRecursively(false);
            }
        }
    }
}
