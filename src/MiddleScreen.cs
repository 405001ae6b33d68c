using System;
using UnityEngine;

// This script fires a RayCast, tho doesn't 
// fire any bullet, from the middle of the screen
// and moves the target marker to the point where it hits
[System.Serializable]
public class MiddleScreen : MonoBehaviour
{
	
	// Marker for Default Middle Screen (defaults to the middle of screen)
	public Transform target;
	
    /// <summary>
    /// Needs a Camera on this object. With no range limit the ray stops at the first collider at
    /// screen centre; on a miss the target stays where it was.
    /// </summary>
    public virtual void  Update (){
        RaycastHit hit;
        
        // We use our middle screen cam, in the GUI, to shoot there
		Ray ray = camera.ScreenPointToRay
						(new Vector3(   Screen.width/2, 
										Screen.height/2, 
										0));
        
        if(Physics.Raycast(ray, out hit)) {
        	target.position = hit.point;
        }
    }
}
