/*
 * While this object's renderer is seen by no camera, LateUpdate points aimObject at target with
 * random jitter of up to 0.2 times inaccuracy degrees on two axes; becoming visible restores the
 * local rotation captured in Start.
 */
using UnityEngine;

[AddComponentMenu ("Shooter Engine/Enemy/AimOffscreen")]
[System.Serializable]
public class AimOffscreen : MonoBehaviour
{
	public Transform aimObject;
	public float inaccuracy = 4;
	public Transform target;
	
	private Quaternion originalRotation;
	private bool invisible;
	
	void Start()
	{
		originalRotation = aimObject.localRotation;
	}

	void  LateUpdate (){
		if(target == null)
			return;
		if (invisible)
		{
    	    aimObject.LookAt (target);
       		aimObject.Rotate( Random.Range(-0.2f,0.2f) * inaccuracy,Random.Range(-0.2f,0.2f) * inaccuracy, 0);
        }
	}

	void  OnBecameInvisible (){
		invisible = true;
	}

	void  OnBecameVisible (){
		invisible = false;
		aimObject.localRotation = originalRotation;
	}
}
