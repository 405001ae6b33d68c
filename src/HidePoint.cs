/*
 * Draws a half-transparent red one-unit cube at this object's position in the editor Scene view;
 * Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class HidePoint : MonoBehaviour {

	public void Start () {

	}

	public void Update () {
	
	}

	public void OnDrawGizmos () {
		Gizmos.color = new Color(1, 0, 0, 0.5F);
		Gizmos.DrawCube (transform.position, new Vector3 (1, 1, 1 ));
	}
}
