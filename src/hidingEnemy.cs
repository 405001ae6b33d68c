/*
 * Makes a crouching enemy turn toward its target and fire when near. Start holds the crouch
 * animation on its last frame and launches Attack, which every 0.1 seconds turns toward the target
 * and broadcasts Fire within shootDistance.
 */
using UnityEngine;
using System.Collections;

public class hidingEnemy : MonoBehaviour {

public int distanceTillAttack = 10;
public int shootDistance = 15;
public Transform target; 

public void OnDrawGizmos() {
	Gizmos.color = Color.yellow;
	Gizmos.DrawWireSphere (transform.position, shootDistance);
}


public void Start () {
	animation["crouch-idle"].wrapMode = WrapMode.ClampForever;
	
	StartCoroutine(Attack());
}

public int rotationSpeed = 10;
public void RotateTowards (Vector3 position) {
	SendMessage("SetSpeed", 0.0f);
	
	Vector3 direction = position - transform.position;
	direction.y = 0;
	// Skips rotation when the target is within 0.1 units horizontally, where LookRotation would
	// get a near-zero direction.
	if (direction.magnitude < 0.1f)
		return;
	
	// Rotate towards the target
	transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
	transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
}

public IEnumerator Attack () {
	while (true) {
		yield return new WaitForSeconds (0.1f);
		
		animation.CrossFade("crouch-idle");
		
		float distance = Vector3.Distance(transform.position, target.position);
		Vector3 lastVisiblePlayerPosition = target.position;
		RotateTowards(lastVisiblePlayerPosition);
		if(distance<shootDistance)
		BroadcastMessage("Fire");
	}
}
}
