/*
 * Serialized idle clip and sound settings, with sounds paired to clips by index, plus runtime idle
 * state kept out of serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimalIdle
{
	public AnimationClip[] idleAnim;
	public AudioClip[] idleSounds;
	public float idleTimeThreshold = 5f;
	public bool idleOnlyUpperBody = true;
	
	[NonSerialized]
	public bool doWaiting;
	[NonSerialized]
	public float idleTimer;
	[NonSerialized]
	public string waitingAnimation;

}
