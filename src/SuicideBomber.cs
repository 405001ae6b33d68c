/*
 * Flashes lights while a timer runs, then spawns an explosion prefab at this object's pose and
 * removes the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SuicideBomber : MonoBehaviour {

	public float timeTillBoom= 3.0f;
	public GameObject explosion;
	public GameObject boomPoint;
	public float flickerSpeed= 0.1f;
	public Light bombLight1;
	public Light bombLight2;
	public Light bombLight3;
	
	public virtual IEnumerator Start() {
		// Boom is scheduled before the flicker loop starts. The endless coroutine ends when Boom
		// destroys the object.
		Invoke("Boom", timeTillBoom);
		while (true) {
			bombLight1.light.enabled= false;
			// Light 3 switches on and off every flickerSpeed seconds.
			bombLight2.light.enabled= true;
			bombLight3.light.enabled= true;
			yield return new WaitForSeconds(flickerSpeed);
			bombLight1.light.enabled= false;
			bombLight2.light.enabled= true;
			bombLight3.light.enabled= false;
			yield return new WaitForSeconds(flickerSpeed);
		}
	}
	
	public virtual void Boom() {
		Instantiate(explosion, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
	public virtual void Main() {
	}
}
