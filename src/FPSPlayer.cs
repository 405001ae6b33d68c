using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// The player's health: ApplyDamage lowers it with pain sounds and Die leaves a dead body in the
/// player's place; it regenerates, and the heartbeat and the red overlay follow it.
/// </summary>
[System.Serializable]
public class FPSPlayer : MonoBehaviour
{
	public float maximumHitPoints = 500.0F;
	public float hitPoints = 500.0F;
	public float addEachSecond = 20.0F;
	public GUIText bulletGUI;
	public GUITexture healthGUI;
	
	public AudioClip[] walkSounds;
	
	// Reference list for intensity of whimpers of pain/agony.
	public AudioClip painLittle;
	public AudioClip painBig;
	public AudioClip deathSound;
	
	// Heart beating
	public AudioClip heartBeat;
	
	// Time between steps
	public float audioStepLength = 0.3F;

	public Transform deadReplacement;

	public GameObject weapons;
	public GameObject cameras;
	
	private AudioSource audioWalk;
	private AudioSource audioHeart;
	
	/// <summary>
	/// Ratio of hitPoints to maximumHitPoints. AlmostDead refreshes it every fixed step, and it
	/// also scales healing.
	/// </summary>
	private float transparency = 1;

	/// <summary>
	/// No new pain sound plays before this time. Starting at -1 lets the first hit always be heard.
	/// </summary>
	private float gotHitTimer = -1;

	public virtual void  Awake()
	{
	    // Overrides the inspector hitPoints, so the player always starts at full health.
	    hitPoints = maximumHitPoints;

		StartCoroutine(PlayStepSounds());
		
		// Heart beat plays alway, if there's hp left
		audioHeart = AddAudio (heartBeat, true, true, 1.0F);
		// The clip is replaced on every step. The volume is reset by AlmostDead on each fixed
		// step.
		audioWalk = AddAudio (painLittle, false, false, .17F);
	}

	public virtual void  Start()
	{
		InvokeRepeating ("AddHealth", .5F, .6F);
	}

	public virtual AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol){
		AudioSource newAudio = (AudioSource) gameObject.AddComponent (typeof (AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol; 
		
		return newAudio;
	}

	public virtual void  ApplyDamage ( float damage  ){
		// No more damage when player is dead
		if (hitPoints < 0)
			return;

		// Exactly zero hit points still takes damage and does not call Die; only values below zero
		// count as dead.
		hitPoints -= damage;
		
		// Below 20% of the hit points or more than 20 damage is a big hurt
		if (!  ( Time.time <= gotHitTimer ) && painBig != null && painLittle != null )
			if (hitPoints < maximumHitPoints * 0.2F || damage > 20) {
				// Dividing by the source volume cancels it, so the cry plays at scale 1.
				audio.PlayOneShot(painBig, 1.0F / audio.volume);
				// Blocks further pain sounds for two to three clip lengths.
				gotHitTimer = Time.time + UnityEngine.Random.Range(painBig.length *  2, painBig.length *  3);
			} else {
				audio.PlayOneShot(painLittle, 1.0F / audio.volume);
				gotHitTimer = Time.time + UnityEngine.Random.Range(painLittle.length *  2, painLittle.length *  3);
			}

		if (hitPoints < 0)
			Die ();		
	}
	
	public virtual void  Die (){
		if (deathSound != null)
			AudioSource.PlayClipAtPoint(deathSound, transform.position);
		
		// Destroy our controller (first person script), so we won't fell over while being dead. And
		// no more control will be possible
		Destroy(this.gameObject);
		
		// Stop shooting, reloading, etc...
		Destroy(weapons);
		Destroy (cameras);
		
		// And replace us (the player) with a dead body immediatly!
		if (deadReplacement != null){
			// Destroy only takes effect at the end of the frame, so this transform can still be
			// read here.
			Transform dead = (Transform)Instantiate (deadReplacement,transform.position,transform.rotation);
			// Copy all Transforms recursively from the destroyed player to the dead body
			CopyTransformsRecurse(transform,dead);
		}
	}

	/// <summary>
	/// Matches children by name, one level at a time. A dst child with no same-named src child
	/// keeps its prefab pose, and with duplicate names Find takes the first.
	/// </summary>
	public static void  CopyTransformsRecurse ( Transform src , Transform dst  ){
		dst.position = src.position;

		dst.rotation = src.rotation;
		foreach(Transform child in dst) {
			Transform curr = src.Find(child.name);

			if (curr) {
				CopyTransformsRecurse(curr, child);
			}
		}
	}

	public virtual void  FixedUpdate (){
		AlmostDead();		
	}

	public virtual IEnumerator PlayStepSounds (){
		// Needs a CharacterController on this object. walkSounds must not be empty, since Range(0,
		// 0) returns index 0.
		CharacterController ctrl = (CharacterController) GetComponent (typeof (CharacterController));


		while (true) {

			// And check if we're running
			if (ctrl.isGrounded && ctrl.velocity.magnitude > .3F) {
			
				AudioClip soundPlayed = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)];

				// Quieter, because we're walking
				audioWalk.clip = soundPlayed;
				audioWalk.Play();

				// wait between steps
				yield return new WaitForSeconds(audioStepLength);
			} else
				yield return 0;
		} 
	}
	
	public virtual void  AddHealth (){
		if (hitPoints >= maximumHitPoints)
			return;
		
		// Healing shrinks with health: at 100 of 500 a tick adds 20 * 0.2 = 4. A tick can carry
		// hitPoints past the maximum.
		hitPoints += addEachSecond * transparency;
	}

	public virtual void  AlmostDead (){
		// At 100 of 500 the ratio is 0.2, the overlay alpha 0.8 and the heartbeat volume 1.0. At
		// full health the heartbeat is 0.2.
		transparency = hitPoints / maximumHitPoints;
		
		float opaque_GUI = 1 - transparency;

		// Color is a struct, so it is copied, changed and assigned back.
		Color redCol = healthGUI.color; redCol.a = opaque_GUI;
		healthGUI.color = redCol;

		audioHeart.volume = 1.2F - transparency;
		
		// Quieter steps when you're badly wounded
		if (transparency < .4F)
			audioWalk.volume = 0.1F;
		else
			audioWalk.volume = .2F;
		
		// Keep the heart beat playing
		if (!audioHeart.isPlaying)
			audioHeart.Play();
	}

}
