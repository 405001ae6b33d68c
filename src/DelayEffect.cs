/*
 * Detaches the object and keeps it at a fixed offset in the main camera's local space. Its
 * rotation trails the camera's rotation at a rate set by speed.
 */
using UnityEngine;

[System.Serializable]
public class DelayEffect : MonoBehaviour {

	public Transform to;
	public Vector3 relativePosition;
	public float speed= 0.1f;
	
	public virtual void Start() {
		transform.parent= null;
		to= GameObject.FindWithTag("MainCamera").transform;
	}
	
	public virtual void Update() {
		transform.rotation= Quaternion.Slerp(transform.rotation, to.rotation, Time.deltaTime * speed);
		// The position follows the camera on every frame, so only the rotation lags behind.
		transform.position= to.TransformPoint(relativePosition);
	}
	
	public virtual void Main() {
	}
}
