using UnityEngine;

public class RocketLauncher : MonoBehaviour
{
	public GameObject projectile;
	public float reloadTime = 0.5f;
	public int ammoCount = 20;
	/// <summary>
	/// Starting far in the past lets the first Fire pass the reload check at game start.
	/// </summary>
	private float lastShot = -10f;

	// Draw a little Green line to identify our forward direction
	void OnDrawGizmos ()
	{
		Vector3 direction = transform.TransformDirection(Vector3.forward) * 50;
		Gizmos.color = Color.green;
		Gizmos.DrawRay(transform.position, direction);
	}
	
	//The main function in our gun code
	public virtual void Fire ()
	{
		// Example: with a shot at 3.0 and reloadTime 0.5, the next shot needs Time.time above 3.5.
		if (Time.time <= reloadTime + lastShot) return;
		if (ammoCount <= 0) return;
		
		// Start a recoil animation
		// Send this signal to all children. In this case - the weapon mesh will have a recoil script,
		// which will take care of recoil animation
		BroadcastMessage("Recoil");
		
		
		// Create a new projectile
		GameObject p = (GameObject)Instantiate(projectile, transform.position, transform.rotation);
		// Ignore the collision between our projectile and the root collider of the shooter
		Physics.IgnoreCollision(p.collider, transform.root.collider);
		
		// The timer and ammo change only after a rocket has actually been spawned.
		lastShot = Time.time;
		
		// Decrement ammo
		ammoCount --;
	}
}
