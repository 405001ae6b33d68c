/*
 * Makes this object trail a target, by default the object tagged MainCamera. It eases rotation,
 * height and depth toward the target and copies its x at once.
 */
using UnityEngine;

[System.Serializable]
public class camerDelay : MonoBehaviour
{
	public Transform to;
	public Vector3 relativePosition;
	public float speed = 0.1f;

	public virtual void  Start (){
		transform.parent = null;
		if (! to)		to = GameObject.FindWithTag("MainCamera").transform;
	}
	
	public virtual void  Update (){
		// With speed 0.1 and a 0.02 s frame, t is 0.002, so each frame closes 0.2% of the gap.
		transform.rotation = Quaternion.Slerp(transform.rotation, to.rotation, Time.deltaTime * speed);
		Vector3 position = transform.position;
		position.y = Mathf.Lerp(position.y, to.position.y, Time.deltaTime * speed);
		position.z = Mathf.Lerp(position.z, to.position.z, Time.deltaTime * speed);
		position.x = to.position.x;
		transform.position = position;
	}
}
