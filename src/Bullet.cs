/*
 * Rigidbody projectile that spawns bulletHitExplo at its first contact point and removes itself on
 * impact or after timeOut seconds.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Bullet : MonoBehaviour {
	public GameObject bulletHitExplo;
	public int timeOut= 20;
	
	public void Start () {
		Invoke("Kill", timeOut);
	}
	
	public void OnCollisionEnter (Collision collision) {
		var contact= collision.contacts[0];
		var rotation= Quaternion.FromToRotation(Vector3.up, contact.normal);
		Instantiate(bulletHitExplo, contact.point, rotation);
		Kill();
	}
	
	public virtual void Kill () {
		var emitter= (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (emitter){
			emitter.emit= false;
		}
		// Detaching the children lets trails or particles outlive the destroyed bullet.
		transform.DetachChildren();
		Destroy(gameObject);
	}
}
