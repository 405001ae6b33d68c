/*
 * Turns this object to face target every frame, except while ZoomIntoIronSight.isZoomed is true,
 * when it keeps its last rotation.
 */
using UnityEngine;

[System.Serializable]
public class LookAt : MonoBehaviour {
	
	public Transform target;

	public void Update () {
		if (!ZoomIntoIronSight.isZoomed) transform.LookAt(target);
	}
}
