/*
 * Tracks the player's hit points, plays pain and death sounds, and loops footstep sounds while
 * grounded and moving. Start finds the child MachineGun and starts the step coroutine. ApplyDamage
 * lowers hitPoints and calls Die once they drop below zero, which disables the MonoBehaviours it
 * finds on the object and its children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FPSPlayerP : MonoBehaviour
{
	public float maximumHitPoints = 100.0f;
	public float hitPoints = 100.0f;

	public AudioClip[] walkSounds;
	public AudioClip painLittle;
	public AudioClip painBig;
	public AudioClip die;
	public float audioStepLength = 0.3f;

	private MachineGun machineGun;

	/// <summary>
	/// Time before which no new pain sound plays; starting at -1 lets the first hit play one.
	/// </summary>
	private float gotHitTimer = -1.0f;

	public virtual void Start () 
	{
		machineGun = (MachineGun)GetComponentInChildren(typeof(MachineGun));
		StartCoroutine (PlayStepSounds());
	}

	// checks if it is still alive, applies the damage, plays a pain sound and dies when the hit points run out
	public virtual void ApplyDamage(float damage)
	{
		// Once hitPoints are negative, later damage is ignored, so Die runs only from the hit that
		// crosses below zero.
		if (hitPoints >= 0)
		{
			hitPoints -= damage;
			
			// After a pain clip plays, gotHitTimer moves 2 to 3 clip lengths ahead; a 0.5 s clip
			// blocks new pain sounds for 1 to 1.5 s.
			if (Time.time > gotHitTimer && painBig && painLittle)
			{
				// With maximumHitPoints at 100, the big clip plays below 20 hit points or for any
				// hit over 20 damage.
				if (hitPoints < maximumHitPoints * 0.2f || damage > 20)
				{
					audio.PlayOneShot(painBig, 1.0f / audio.volume);
					gotHitTimer = Time.time + Random.Range(painBig.length * 2.0f, painBig.length * 3.0f);
				}
				else
				{
					audio.PlayOneShot(painLittle, 1.0f / audio.volume);
					gotHitTimer = Time.time + Random.Range(painLittle.length * 2.0f, painLittle.length * 3.0f);
				}
			}
			
			if (hitPoints < 0)
				Die();
		}
	}

	public virtual void Die ()
	{
		if (die)
			AudioSource.PlayClipAtPoint(die, transform.position);
		
		foreach (MonoBehaviour mb in GetComponentsInChildren(typeof(MonoBehaviour)))
			if (mb)
				mb.enabled = false;
	}

	public virtual IEnumerator PlayStepSounds() 
	{
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		while (true)
		{
			if (controller.isGrounded && controller.velocity.magnitude > 0.3f)
			{
				audio.clip = walkSounds[Random.Range(0, walkSounds.Length)];
				audio.Play();
				// Waits one step length before the next clip; when not moving it checks again next
				// frame.
				yield return new WaitForSeconds(audioStepLength);
			}
			else
				yield return null;
		}
	}
}
