/*
 * Keeps serialized jump and landing clips, sounds and timing thresholds, plus NonSerialized flags
 * and timers that hold runtime state Unity does not store.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSJumping
{
    public AnimationClip jumpingAnimation;
    public UnityEngine.AudioClip jumpingSound;
    public UnityEngine.AudioClip landingSound;
    public float jumpLandCrouchTime = 0.5f;
    public float fallTimeThreshold = 0.2f;
    public bool fallingDamage = true;
    public float injuredTimeThreshold = 1.0f;
    public float deadTimeThreshold = 2.0f;
    [NonSerialized]
    public bool doJumping;
    [NonSerialized]
    public bool jump;
    [NonSerialized]
    public bool superJump;
    /// <summary>
    /// Unlike the other runtime flags, canJump starts true through its initializer, since
    /// serialization never overwrites it.
    /// </summary>
    [NonSerialized]
    public bool canJump = true;
    [NonSerialized]
    public bool doJump;
    [NonSerialized]
    public float currJumpHeight;
    [NonSerialized]
    public float fallingTimer;
    [NonSerialized]
    public bool landSound;
    [NonSerialized]
    public bool injured;
    [NonSerialized]
    public bool dead;
}
