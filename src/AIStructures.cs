/*
 * Groups AI character settings into plain serializable classes, each holding tunable values with
 * defaults set in its constructor, and some with runtime-only fields. NonSerialized fields are not
 * saved, so they start at false or zero. The classes share no state and call nothing.
 */
using System;

[Serializable]
public class AIMovement
{
    public float maxRotationSpeed;
    public float minMovementSpeed;
    public float walkSpeed;
    public float runSpeed;
    public float waterMultiplier;
    public float depthToReduceSpeed;

    public AIMovement()
    {
        maxRotationSpeed = 540f;
        minMovementSpeed = 0.1f;
        walkSpeed = 1.6f;
        runSpeed = 3f;
        waterMultiplier = 0.6f;
        depthToReduceSpeed = 0.6f;
    }
}

[Serializable]
public class AINoLocomotion
{
    public bool hasNoLocomotion;
    public float speedMultiplier;
    /// <summary>
    /// The attribute covers only footstepTimer, so speedMultiplier and hasNoLocomotion are still
    /// stored.
    /// </summary>
    [NonSerialized]
    public float footstepTimer;

    public AINoLocomotion()
    {
        speedMultiplier = 1.0f;
    }
}


[Serializable]
public class AIAnims
{
    public UnityEngine.AnimationClip aimingAnim;
    public UnityEngine.AnimationClip shootAnim;
    public UnityEngine.AnimationClip reloadAnim;
    /// <summary>
    /// Unlike its neighbours, this is a string, not a clip reference.
    /// </summary>
    public string locomotionAnim;
    public UnityEngine.AnimationClip noLocomotionStand;
    public UnityEngine.AnimationClip noLocomotionWalk;
    public UnityEngine.AnimationClip noLocomotionRun;
}

[Serializable]
public class AIJumping
{
    public UnityEngine.AnimationClip jumpingAnimation;
    public float jumpTimeStart;
    public UnityEngine.AudioClip landingSound;
    public float fallTimeThreshold;
    public bool fallingDamage;
    public float injuredTimeThreshold;
    public float deadTimeThreshold;

    /// <summary>
    /// Each runtime field below needs its own NonSerialized attribute, since one attribute covers
    /// only the field it precedes.
    /// </summary>
    [NonSerialized]
    public bool doJumping;
    [NonSerialized]
    public float fallingTimer;
    [NonSerialized]
    public bool landSound;
    [NonSerialized]
    public bool jump;
    [NonSerialized]
    public bool injured;
    [NonSerialized]
    public bool dead;

    public AIJumping()
    {
        fallTimeThreshold = 0.2f;
        fallingDamage = true;
        // Defaults put 0.9 below 1.2, but nothing here checks that order.
        injuredTimeThreshold = 0.9f;
        deadTimeThreshold = 1.2f;
    }
}

[Serializable]
public class AILeftHand
{
    public bool alwaysSnapHandToWeapon;
    public bool includingJump;
    public bool includingIdle;

    /// <summary>
    /// alwaysSnapHandToWeapon keeps its default false.
    /// </summary>
    public AILeftHand()
    {
        includingJump = true;
        includingIdle = true;
    }
}
