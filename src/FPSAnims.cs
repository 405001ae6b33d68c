using System;
using UnityEngine;

/// <summary>
/// Clips are grouped by gait, each with plain, aim and shoot variants.
/// </summary>
[Serializable]
public class FPSAnims
{
    public AnimationClip standAnim;
    public AnimationClip standAimAnim;
    public AnimationClip standShootAnim;
    public AnimationClip walkAnim;
    public AnimationClip walkAimAnim;
    public AnimationClip walkShootAnim;
    public AnimationClip runAnim;
    public AnimationClip runAimAnim;
    public AnimationClip runShootAnim;
    public AnimationClip reloadAnim;
    public AnimationClip changeWeaponAnim;
    public bool setTimeForChange;
    /// <summary>
    /// Seconds for a weapon change, used only when setTimeForChange is set.
    /// </summary>
    public float timeForChangeWeapon = 0.3f;
}
