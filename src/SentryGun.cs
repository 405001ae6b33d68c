using UnityEngine;

public class SentryGun : MonoBehaviour
{
	public float attackRange = 30f;
	public float shootAngleDistance = 10f;
	public Transform target;
	
	void Start ()
	{
		// Find the player automatically if no target is set in the inspector
		if (target == null && GameObject.FindWithTag("Player"))
			target = GameObject.FindWithTag("Player").transform;
	}


	void Update ()
	{
		//Exit if no target is set
		if (target == null)
			return;
			
		//Exit if we can't see our target
		if (!CanSeeTarget())
			return;

		//Turn slowly towards the target
		Vector3 point = target.position;
		Quaternion rotation = Quaternion.LookRotation(point - transform.position, Vector3.up);
		// Each frame closes a fraction deltaTime × 2 of the remaining turn. At 60 fps that is
		// about 3%, so the turn eases in.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
		
		
		//Gets a vector that points from the GameObject's position to the target's.
		Vector3 targetDir = transform.TransformDirection(Vector3.forward);
		Vector3 heading = target.position - transform.position;
		
		//Calculates the angle between forward and the direction the agent has to go.
		if (Vector3.Angle(targetDir, heading) >= shootAngleDistance)
			return;

		// Reaches Fire on this object and its children, such as a RocketLauncher whose reload
		// check limits the rate.
		BroadcastMessage("Fire");
	}
	
	public virtual bool CanSeeTarget ()
	{
		if (Vector3.Distance(transform.position, target.position) > attackRange)
			return false;
		
		RaycastHit hit = new RaycastHit();
		// Only a hit on the target's own transform counts. A child collider, or any obstacle,
		// blocks the shot.
		if (Physics.Linecast(transform.position, target.position, out hit) && hit.transform == target)
			return true;
		
		return false;
	}
}
