using UnityEngine;

[System.Serializable]
public class camerDelay : MonoBehaviour
{
	public Transform to;
	public Vector3 relativePosition;
	public float speed = 0.1f;

	public virtual void  Start (){
		// Detached so the parent's movement doesn't carry it.
		transform.parent = null;
		// Without a set target, a MainCamera-tagged object must exist.
		if (! to)		to = GameObject.FindWithTag("MainCamera").transform;
	}
	
	public virtual void  Update (){
		// Rotation, y and z ease in by deltaTime*speed per frame, e.g. 0.016*0.1 = 0.0016. x snaps
		// exactly.
		transform.rotation = Quaternion.Slerp(transform.rotation, to.rotation, Time.deltaTime * speed);
		float temp_3_10 = Mathf.Lerp(transform.position.y, to.position.y, Time.deltaTime * speed); Vector3 temp_4_8 = transform.position; temp_4_8.y = temp_3_10; transform.position = temp_4_8;
		float temp_3_12 = Mathf.Lerp(transform.position.z, to.position.z, Time.deltaTime * speed); Vector3 temp_4_10 = transform.position; temp_4_10.z = temp_3_12; transform.position = temp_4_10;
		float temp_2_9 = to.position.x; Vector3 temp_3_11 = transform.position; temp_3_11.x = temp_2_9; transform.position = temp_3_11;
	}
}
