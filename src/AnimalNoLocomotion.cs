/*
 * Stand, walk and run clips, foot transforms and a playback multiplier for no-locomotion animals;
 * footstepTimer is runtime state kept out of serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimalNoLocomotion
{
	public bool hasNoLocomotion;
	
	public AnimationClip standingAnim;
	public AnimationClip walkAnim;
	public AnimationClip runAnim;
	public float speedMultiplier = 1.0f; 
	
	public Transform leftFoot;
	public Transform rightFoot;
	
	public bool swapFoot;
	[NonSerialized]
	public float footstepTimer;

}
