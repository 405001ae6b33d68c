/*
 * When a glass piece is hit hard enough or takes damage, it spawns a particle prefab in its place
 * and destroys itself.
 */
using System;

using UnityEngine;

[Serializable]
public class GlassPieceSC : MonoBehaviour
{
    public ParticleEmitter glassBits;

    public virtual void OnCollisionEnter(Collision collision)
    {
        // A relative speed of 5 or more shatters the piece; slower contacts leave it intact.
        if(collision.relativeVelocity.magnitude >= 5)
        {
            if(glassBits) // create these instead of directly emitting
                Instantiate(glassBits, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
	
    public virtual void ApplyDamage(float damage)
    {
        if(rigidbody.IsSleeping())
            Instantiate(glassBits, transform.position, Quaternion.identity);
			
        else
        {
            // For a moving piece, the spawned emitter's worldVelocity is zeroed, so its particles
            // get no extra world-space starting velocity.
            ParticleEmitter bits = (ParticleEmitter)Instantiate(glassBits, transform.position, Quaternion.identity); // create these instead of directly emitting
            bits.worldVelocity = Vector3.zero;
        }
		
        Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
