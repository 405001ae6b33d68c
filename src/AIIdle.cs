/*
 * Serializable idle settings (clips, sounds, time threshold, upper-body flag) plus runtime-only
 * waiting state excluded from serialization.
 */
using UnityEngine;

[System.Serializable]
public class AIIdle {

	public AnimationClip[] idleAnimations;
	public AudioClip[] idleSounds;
	
	public float idleTimeThreshold = 5.0f;
	
	public bool idleOnlyUpperBody = true;
	
	[System.NonSerialized]
	public bool doWaiting = false;
	[System.NonSerialized]
	public float idleTimer = 0.0f;
	[System.NonSerialized]
	public string waitingAnimation;
			
}
