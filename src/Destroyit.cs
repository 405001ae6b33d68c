/*
 * Explosion object that, on start, damages colliders within explosionRadius with linear falloff
 * and pushes their rigidbodies. It then runs its particle emitter for half a second and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Destroyit : MonoBehaviour {
	public float explosionRadius= 0.1f;
	public float explosionPower= 10;
	public float explosionDamage= 10;
	public int explosionTimeout= 1;
	
	public IEnumerator Start () {
		Vector3 explosionPosition= transform.position;
		var colliders= Physics.OverlapSphere(explosionPosition, explosionRadius);
		foreach (Collider hit in colliders){
			Vector3 closestPoint= hit.ClosestPointOnBounds(explosionPosition);
			float distance= Vector3.Distance(closestPoint, explosionPosition);
			// Distance is measured to the collider's nearest bounds point, so a collider
			// overlapping the centre takes full damage; at radius 0.1, a point 0.05 away gets 0.5
			// × 10 = 5.
			float hitPoints= 1 - Mathf.Clamp01(distance / explosionRadius);
			hitPoints *= explosionDamage;
			hit.SendMessageUpwards("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
		}
		colliders= Physics.OverlapSphere(explosionPosition, explosionRadius);
		foreach (Collider hit in colliders){
			if (hit.rigidbody){
				hit.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3);
			}
		}
		if (particleEmitter){
			particleEmitter.emit= true;
			yield return new WaitForSeconds(0.5f);
			particleEmitter.emit= false;
		}
		// The timeout is counted from here, which comes after the half-second burst when an
		// emitter exists.
		Destroy(gameObject, explosionTimeout);
	}
}
