/*
 * On any damage, spawns the small-bits particle prefab at this position and destroys the piece.
 * When the rigidbody is awake, the spawned emitter's world-space velocity is also zeroed.
 */
using System;

using UnityEngine;

[Serializable]
public class GlassPieceSmallSC : MonoBehaviour
{
    public ParticleEmitter glassBitsSmall;
	
    public virtual void ApplyDamage(float damage)
    {
        if(rigidbody.IsSleeping())
            Instantiate(glassBitsSmall, transform.position, Quaternion.identity);
			
        else
        {
            ParticleEmitter bits = (ParticleEmitter)Instantiate(glassBitsSmall, transform.position, Quaternion.identity);
            bits.worldVelocity = Vector3.zero;
        }
		
        Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
