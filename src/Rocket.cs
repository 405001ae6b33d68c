using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Rocket : MonoBehaviour
{
	public GameObject explosion;
	public float timeOut = 3f;
	
	// Destroy the rocket after timeOut seconds if it doesn't hit anything
	void Start ()
	{
		// Kill is invoked by name, so renaming it silently breaks the timeout.
		Invoke ("Kill", timeOut);
	}

	// Destroy the rocket if it collides with anything
	void OnCollisionEnter (Collision collision)
	{
		// Rotate the object so that the y-axis faces along the normal of the surface
		ContactPoint contact = collision.contacts[0];
		// Turns the explosion's up axis to match the surface normal at the first contact.
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Vector3 position = contact.point;
		Instantiate(explosion, position, rotation);
		Kill ();
	}
	
	public virtual void Kill ()
	{
		// Stop emitting particles in any children
		ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (emitter)
			emitter.emit = false;
		
		// Detach children - We do this to detach the trail rendererer which should be set up to auto destruct
		transform.DetachChildren();
		
		// Destroy the projectile
		Destroy (gameObject);
	}	
}
