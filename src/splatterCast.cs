using System;
using UnityEngine;

[System.Serializable]
public class splatterCast : MonoBehaviour
{
	public GameObject splat;
	public virtual void  Update (){
		if( Input.GetMouseButtonDown( 0 ) )
		{
			Ray ray = camera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;
			
			// Raycast against objects and get the point we hit and generation decal there
			if( Physics.Raycast( ray, out hit, Mathf.Infinity ) )
			{
				// Needs a Camera on this object. The splat sits 2.5 units out along the surface
				// normal and is destroyed after 2 seconds.
				UnityEngine.Object splatter = Instantiate( splat, hit.point + ( hit.normal * 2.5F ), Quaternion.identity );
				Destroy( splatter, 2 );
			}
		}
	}
}
