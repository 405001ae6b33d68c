/*
 * Holds idle clips, sounds and a threshold that Unity saves, plus runtime fields it never saves.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSIdle
{
    public AnimationClip[] idleAnimations;
    public UnityEngine.AudioClip[] idleSounds;
    public float idleTimeThreshold = 5.0f;
    [NonSerialized]
    public bool doWaiting;
    [NonSerialized]
    public float idleTimer;
    [NonSerialized]
    public string waitingAnimation;
}
