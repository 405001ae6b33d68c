/*
 * Animates an enemy through its legacy Animation component, driven each frame by
 * CharacterController velocity and CharacterMotor state. Start registers each weapon's aiming,
 * shoot and reload clips as layered copies masked to a spine, and sets up the jump and idle clips.
 * It then either starts a LegAnimator or sets the stand, walk and run clips to loop when
 * hasNoLocomotion is set. Update tracks water state, runs a jump and fall state machine with
 * landing sound and fall damage, picks random idles after a quiet period, toggles left-hand IK and
 * scales no-locomotion clips to speed. AI code steers through RotateTowards, MoveTowards and
 * SetSpeed, which write facingDirection and CharacterMotor inputs that Update reads.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu ("Shooter Engine/Enemy/AI Animation")]
[System.Serializable]
public class AIAnimation : MonoBehaviour 
{
	/// <summary>
	/// When false, no weapon clips are registered, aiAnims[0] supplies locomotion, and
	/// aiWeapons.weaponIndex is never read.
	/// </summary>
	public bool hasWeapon = true;
	
	public AIMovement aiMovement = new AIMovement ();
	
	public AINoLocomotion aiNoLocomotion = new AINoLocomotion ();
	
	public Transform handsSpine;
	public Transform spine;

	/// <summary>
	/// Indexed by aiWeapons.weaponIndex; entry i supplies clips registered as "aiming"+i, "shoot"+i
	/// and "reload"+i.
	/// </summary>
	public AIAnims[] aiAnims = new AIAnims[1];
	 	
	public AIJumping aiJumping = new AIJumping ();
	
	public AIIdle aiIdle = new AIIdle ();
	
	public AILeftHand aiLeftHand = new AILeftHand ();
	
	[HideInInspector]
	public bool aim = false; 
	[HideInInspector]
	public bool busy = false;
	[HideInInspector]
	public bool stopWaiting = false;
	[HideInInspector]
	public Vector3 facingDirection;

	private Transform t;
	private Animation a;
	private CharacterController controller;
	private CharacterMotor cm;
	private AIWeapons aiWeapons;
	private WaterInteractions waterScript;
	private UnderwaterEffects underwaterScript;
	private FootPrints footprintsScript;
	private LegAnimator la;
	private ArmIK armIK;

	private float velocityMagnitude;
	/// <summary>
	/// Local copy compared with cm.grounded so that takeoff and landing are seen as one-frame
	/// edges.
	/// </summary>
	private bool grounded = true;
	private bool inWater;
	private bool underWater;
	private bool waiting;
	private float vol;

	
	void Start () 
	{
		// Layer 10 sits above layers 2 to 4 used by the weapon clips, so the shared reload clip
		// played by Reloading takes priority.
		AnimationState reloadState = animation["reload"];
		reloadState.layer = 10;
		
		t = transform;
		a = animation;	
		controller = GetComponent (typeof(CharacterController)) as CharacterController;	
		cm = GetComponent (typeof(CharacterMotor)) as CharacterMotor;	
		aiWeapons = GetComponent (typeof(AIWeapons)) as AIWeapons;	
		waterScript = GetComponentInChildren (typeof(WaterInteractions)) as WaterInteractions;
		underwaterScript = FindObjectOfType(typeof(UnderwaterEffects)) as UnderwaterEffects;
		footprintsScript = GetComponentInChildren (typeof(FootPrints)) as FootPrints;
		armIK = GetComponent (typeof(ArmIK)) as ArmIK;
	
		if(aiNoLocomotion.hasNoLocomotion && footprintsScript != null)
			footprintsScript.alternative = false;
		
		// Cached once, so idle and landing sounds keep the starting volume even after Update
		// rewrites audio.volume.
		vol = audio.volume;
		
		
		if(hasWeapon){
			for(var i=0; i<aiAnims.Length; i++)
			{
				// Weapon 0 is masked to handsSpine and the others to spine; layers 2, 3 and 4
				// stack aiming under shoot under reload.
				SetupAnimation (aiAnims[i].aimingAnim,"aiming"+i,2,(i!=0)?spine:handsSpine);
				SetupAnimation (aiAnims[i].shootAnim,"shoot"+i,3,(i!=0)?spine:handsSpine);
				SetupAnimation (aiAnims[i].reloadAnim,"reload"+i,4, spine);		
				
			}
		}
		
		// A jump clip is what enables the jump state machine. Starting ungrounded makes the first
		// grounded frame run the landing branch with fallingTimer at 0, which only sets grounded.
		if(aiJumping.jumpingAnimation != null){
			a[aiJumping.jumpingAnimation.name].wrapMode = WrapMode.ClampForever;
			// Layer 1 puts the jump clip above the layer-0 stand, walk and run loops.
			if(aiNoLocomotion.hasNoLocomotion)
				a[aiJumping.jumpingAnimation.name].layer = 1;
			aiJumping.doJumping = true;
			grounded = false;		
		}
		
		// Upper-body idles become spine-masked copies named "idleAnimation"+i on layer 2.
		// Full-body idles keep their names and clamp on the last frame so the end-of-clip check
		// can fire.
		if(aiIdle.idleAnimations.Length != 0){	
			for(var i=0; i<aiIdle.idleAnimations.Length; i++ )
				if(aiIdle.idleOnlyUpperBody)
					SetupAnimation (aiIdle.idleAnimations[i],"idleAnimation"+i,2,spine);
				else{
					a[aiIdle.idleAnimations[i].name].wrapMode = WrapMode.ClampForever;
					if(aiNoLocomotion.hasNoLocomotion)
						a[aiIdle.idleAnimations[i].name].layer = 1;			
				}
		// Set only when at least one idle clip exists, since Update picks one with Random.Range
		// over that array.
		aiIdle.doWaiting = true;
		}
		
		a.playAutomatically = false;
		
		if(aiNoLocomotion.hasNoLocomotion){
		for(var i=0; i<aiAnims.Length; i++ ){ 
			a[aiAnims[i].noLocomotionStand.name].wrapMode = WrapMode.Loop;
			a[aiAnims[i].noLocomotionWalk.name].wrapMode = WrapMode.Loop;
			a[aiAnims[i].noLocomotionRun.name].wrapMode = WrapMode.Loop;
		}}
		else{
			// The same object must carry a LegAnimator, or the next line fails.
			la = GetComponent (typeof(LegAnimator)) as LegAnimator;
			la.startAutomatically = true;
		}	
	}
	
	
	/// <summary>
	/// Null clips are skipped. Otherwise the clip is added under newName, limited to spineTransform
	/// and its children, looping on animLayer.
	/// </summary>
	public void  SetupAnimation  ( AnimationClip animationClip ,   string  newName  ,   int  animLayer  ,    Transform   spineTransform    ){
		if(animationClip != null){
			a.AddClip (animationClip,newName);
			a[newName].AddMixingTransform (spineTransform);
			a[newName].wrapMode = WrapMode.Loop;
			a[newName].layer = animLayer;
		}	
	}
	
		
	void OnEnable () 
	{
		// OnEnable runs before Start, so on the first enable a is null and no weapon clips are
		// stopped.
		IsDead ();
	}
	
	void Update ()
	{
		UpdateFacingDirection ();
		
		velocityMagnitude = controller.velocity.magnitude;
		
	
		
		if( waterScript != null ){
			inWater = waterScript.inWater;
			if(footprintsScript != null)
				footprintsScript.inWater = inWater;
		
		}
		
		// With WaterInteractions its raycastPos decides underwater; otherwise the capsule top is
		// used, e.g. y 0, height 2, center.y 1 gives 2, compared to waterLevel.
		if(underwaterScript != null ){
			if( waterScript != null )
				underWater =  waterScript.raycastPos.y <  underwaterScript.waterLevel;
			else
				underWater = t.position.y + controller.height*0.5f + controller.center.y < underwaterScript.waterLevel;
		
			if(footprintsScript != null)
				footprintsScript.underWater = underWater;
		
		}	
		
		
			
		
	// JUMPING
	// Switch to jumping animation when not grounded
		if(aiJumping.doJumping){
			// Consumes the AI's jump request and plays the jump clip from jumpTimeStart.
			if( cm.inputJump ){
				cm.inputJump = false;
 				grounded = false;
				aiJumping.jump = true;
				a.CrossFade (aiJumping.jumpingAnimation.name, 0.1f);
				a[aiJumping.jumpingAnimation.name].time = aiJumping.jumpTimeStart;
				a[aiJumping.jumpingAnimation.name].wrapMode = WrapMode.ClampForever;
			}
			else if (grounded && !cm.grounded) {
				grounded = false;
			}
			// It's landing again
			else if (!grounded && cm.grounded)
			{
				// Landing effects need a fall longer than fallTimeThreshold. Flags set in the
				// long-fall branch choose the sound and 50 or 150 damage, and damage is skipped
				// underwater.
				if(aiJumping.fallingTimer >  aiJumping.fallTimeThreshold){
					if( aiJumping.landSound ){
						if(aiJumping.landingSound != null ) 
							if(!inWater && !underWater)
								audio.PlayOneShot(aiJumping.landingSound,vol);
						aiJumping.landSound = false;
					}
					if(aiJumping.injured){
						if(!underWater)
							BroadcastMessage ("ApplyDamage", 50);
						aiJumping.injured = false;
					}
					if(aiJumping.dead){
						if(!underWater)
							BroadcastMessage ("ApplyDamage", 150);
						aiJumping.dead = false;
					}
				}
	
				// This reduces to jump or a long fall; short drops keep the current clip. In
				// no-locomotion mode the jump clip is stopped so the layer-0 loops show again.
				if(aiJumping.jump || (!aiJumping.jump && aiJumping.fallingTimer >  aiJumping.fallTimeThreshold)){
					if(!aiNoLocomotion.hasNoLocomotion)
						if (!hasWeapon)
							a.CrossFade (aiAnims[0].locomotionAnim, 0.1f);
						else	
							a.CrossFade (aiAnims[aiWeapons.weaponIndex].locomotionAnim, 0.1f);
					else 
						a.Stop (aiJumping.jumpingAnimation.name);
				}
					
				aiJumping.fallingTimer = 0;						
				aiJumping.jump = false;						
				grounded = true;
			}
			// If we stepped over a cliff or something, set the state to jump when we're in the air
			else if (!grounded && aiJumping.fallingTimer < aiJumping.fallTimeThreshold) 
			{
				// Brief airtime only counts up; the jump clip starts once fallTimeThreshold is
				// reached without a jump.
				aiJumping.fallingTimer += Time.deltaTime;
				
				if(aiJumping.fallingTimer >= aiJumping.fallTimeThreshold && !aiJumping.jump ) {
					a.CrossFade (aiJumping.jumpingAnimation.name, 0.1f);
					a[aiJumping.jumpingAnimation.name].time = aiJumping.jumpTimeStart;
					a[aiJumping.jumpingAnimation.name].wrapMode = WrapMode.ClampForever;
				}
	

			}
			else if(!grounded && aiJumping.fallingTimer >= aiJumping.fallTimeThreshold){
				// Example: injuredTimeThreshold 1, deadTimeThreshold 2, fallingDamage on; a 1.5 s
				// fall sets landSound and injured, so landing broadcasts 50 damage.
				aiJumping.fallingTimer += Time.deltaTime;
				if(aiJumping.fallingTimer > 0.5f)
					aiJumping.landSound = true;
				if(aiJumping.fallingTimer > aiJumping.injuredTimeThreshold && aiJumping.fallingDamage)
					aiJumping.injured = true;
				if(aiJumping.fallingTimer > aiJumping.deadTimeThreshold && aiJumping.fallingDamage)
					aiJumping.dead = true;
			}
		}
	// Idle
	
		if(aiIdle.doWaiting){
			// Movement, airborne or stopWaiting restarts the timer every frame, so an idle starts
			// only after idleTimeThreshold seconds of continuous stillness.
			if(velocityMagnitude > 0 || !grounded || stopWaiting){
				if(waiting){
					if(aiIdle.idleOnlyUpperBody || aiNoLocomotion.hasNoLocomotion)
						a.Stop (aiIdle.waitingAnimation);
					else if (grounded && !hasWeapon)
						a.CrossFade(aiAnims[0].locomotionAnim);
					else if (grounded && hasWeapon)
						a.CrossFade(aiAnims[aiWeapons.weaponIndex].locomotionAnim);
					if(aiIdle.idleSounds.Length != 0)
						audio.Stop();
				
				}
				aiIdle.idleTimer = Time.time;
				waiting = false;
			}
			// Starts an idle after the quiet period, or chains a new one when the current idle
			// clip has reached its length.
			if((!waiting && Time.time > aiIdle.idleTimer + aiIdle.idleTimeThreshold) || (waiting == true && !(a[aiIdle.waitingAnimation].time < a[aiIdle.waitingAnimation].length) )){
				// The integer overload excludes the maximum, so the index is 0 to Length-1;
				// idleSounds uses the same index and must be at least as long when not empty.
				int randomAnim = Random.Range(0,aiIdle.idleAnimations.Length);
				if(aiIdle.idleOnlyUpperBody)
					aiIdle.waitingAnimation = a["idleAnimation"+randomAnim].name;
				else
					aiIdle.waitingAnimation = aiIdle.idleAnimations[randomAnim].name;
				a[aiIdle.waitingAnimation].time = 0;
				a.CrossFade(aiIdle.waitingAnimation,0.1f);
				if(aiIdle.idleSounds.Length != 0 && aiIdle.idleSounds[randomAnim] != null){
					audio.clip = aiIdle.idleSounds[randomAnim];
					audio.volume = vol;
					audio.Play();
				}
				else
					audio.Stop();
				waiting = true;
			}
		}
	
		// Snaps the left hand when aimWeapon is set and the aim or busy gate passes. The pose must
		// also be grounded and not idling, airborne with includingJump, or idling with
		// includingIdle.
		if(armIK != null && armIK.arms[0].aimWeapon != null && (aiLeftHand.alwaysSnapHandToWeapon? !busy : aim) && ( (grounded? !waiting : aiLeftHand.includingJump) || (aiLeftHand.includingIdle && waiting) )){
			// Snap hand to weapon
				armIK.arms[0].adjustment = 1;
		}
		else if(armIK != null)
			armIK.arms[0].adjustment = 0;
	
		if(aiNoLocomotion.hasNoLocomotion){
			// The sign of local z plays walk and run clips backwards when moving backwards.
			Vector3 localVelocity = t.InverseTransformDirection(controller.velocity);
			// Unarmed, the first entry's clips are used, as in the locomotion branches.
			int animIndex = hasWeapon? aiWeapons.weaponIndex : 0;
			// Standing uses actual speed, but walk versus run uses the maxForwardSpeed that
			// SetSpeed set.
			if (velocityMagnitude <= aiMovement.minMovementSpeed)
				a.CrossFade (aiAnims[animIndex].noLocomotionStand.name, 0.1f);

			
			else if (cm.movement.maxForwardSpeed <= aiMovement.walkSpeed){
				a.CrossFade(aiAnims[animIndex].noLocomotionWalk.name, 0.1f);
				// Example: walkSpeed 2 and velocity 1 give 0.5; velocity 6 is clamped to 2; the
				// result is then times multiplier and direction.
				a[aiAnims[animIndex].noLocomotionWalk.name].speed = aiNoLocomotion.speedMultiplier * Mathf.Clamp(velocityMagnitude / aiMovement.walkSpeed, 0.5f, 2) * Mathf.Sign(localVelocity.z);
				if(grounded && Time.time > aiNoLocomotion.footstepTimer)
					aiNoLocomotion.footstepTimer = Time.time + 0.5f * a[aiAnims[animIndex].noLocomotionWalk.name].length / Mathf.Abs(a[aiAnims[animIndex].noLocomotionWalk.name].speed);
					
			}
			else if (cm.movement.maxForwardSpeed > aiMovement.walkSpeed){
				a.CrossFade (aiAnims[animIndex].noLocomotionRun.name, 0.1f);
				a[aiAnims[animIndex].noLocomotionRun.name].speed = aiNoLocomotion.speedMultiplier * Mathf.Clamp(velocityMagnitude / aiMovement.runSpeed, 0.5f, 2) * Mathf.Sign(localVelocity.z);
				if(grounded && Time.time > aiNoLocomotion.footstepTimer)
					aiNoLocomotion.footstepTimer = Time.time + 0.5f * a[aiAnims[animIndex].noLocomotionRun.name].length / Mathf.Abs(a[aiAnims[animIndex].noLocomotionRun.name].speed);
			}		
		}
	}
		
	
	// Rotate the character where it is facing 
	public void  UpdateFacingDirection (){
		// Vectors shorter than 0.1 are ignored. In the air the turn rate is scaled by air over
		// ground acceleration, e.g. 90 with 3/30 gives 9 degrees per second; the result is
		// flattened onto t.up so the body stays upright.
		if (facingDirection.sqrMagnitude > 0.01f) {
			float rotationAmount = cm.grounded? aiMovement.maxRotationSpeed : aiMovement.maxRotationSpeed * cm.movement.maxAirAcceleration/cm.movement.maxGroundAcceleration;			
            Vector3 newFacingDirection = ConstantSlerp(t.forward, facingDirection,rotationAmount* Time.deltaTime);
			newFacingDirection = ProjectOntoPlane(newFacingDirection, t.up);
			t.rotation = Quaternion.LookRotation(newFacingDirection, t.up);
		}
	}

	public Vector3  ProjectOntoPlane  ( Vector3  v ,   Vector3  normal  ){
		// Removes the part of v along normal.
		return v - Vector3.Project(v,normal);
	}
	
	public Vector3  ConstantSlerp  ( Vector3  from ,   Vector3  to ,   float  angle  ){
		// Caps the turn at angle degrees per call: 30° apart with angle 3 gives 0.1. Equal vectors
		// make angle/0 infinite, which Min turns into 1.
		float value = Mathf.Min(1,angle/Vector3.Angle(from,to));		
		return Vector3.Slerp(from,to,value);
	}
		
	
	public void  SetSpeed  ( float  speed  ){
		if(cm == null)
			return;
		
		// At or below the minimum, only the move input is zeroed and maxForwardSpeed is kept.
		if(speed <= aiMovement.minMovementSpeed)
			{
				cm.inputMoveDirection = Vector3.zero;
				return;
			}
		else
			
			cm.movement.maxForwardSpeed = 
				(waterScript != null && waterScript.waterDepth > aiMovement.depthToReduceSpeed) || underWater ?
				speed * aiMovement.waterMultiplier : speed;
	}		
	
	public void  RotateTowards  ( Vector3  direction  ){
		facingDirection = direction;
		if (facingDirection.magnitude > 1)
			facingDirection = facingDirection.normalized;
	}
	
	public void  MoveTowards  ( Vector3  direction  ){
		facingDirection = direction;
		if (facingDirection.magnitude > 1)
			facingDirection = facingDirection.normalized;
		// Scales speed by the cosine between forward and direction, clamped at 0: 60° off halves
		// it and behind stops it. The reduction compounds over calls until SetSpeed writes the
		// speed again.
		if(aiMovement.minMovementSpeed > 0)
		{
			Vector3 characterDirection = t.TransformDirection(Vector3.forward);
			float value = Vector3.Dot(characterDirection,direction.normalized);
			value = Mathf.Clamp01(value);	
			cm.movement.maxForwardSpeed *= value;
		}
	
		// Movement is always along the character's own forward; steering comes only from rotating
		// toward facingDirection.
		Vector3 movement = Vector3.forward;
		if (movement.magnitude > 1)
			movement = movement.normalized;
		
		
		if(cm.movement.maxForwardSpeed < aiMovement.minMovementSpeed)
			{
				cm.inputMoveDirection = Vector3.zero;
			}
		else
			cm.inputMoveDirection = t.TransformDirection(movement);
	}
	
	public void  MoveBackwards  ( Vector3  direction  ){
		// Input points straight back in local space.
		Vector3 movement = -Vector3.forward;
		if (movement.magnitude > 1)
			movement = movement.normalized;
		cm.inputMoveDirection = t.TransformDirection(movement);
	}
	
	/// <summary>
	/// Must be run with StartCoroutine; busy stays true for reloadTime seconds.
	/// </summary>
	public IEnumerator  Reloading ( float reloadTime  ){
		busy = true;
		animation.Play ("reload");
		yield return new WaitForSeconds(reloadTime);
		busy = false;
	}
	
    /// <summary>
    /// Clears aim, busy and the pending landing flags, and marks the enemy airborne. Once Start has
    /// run it also broadcasts WeaponChanged and stops the current weapon's layered clips.
    /// </summary>
    public void  IsDead (){
    	aim = false;
		busy = false;
		if(aiJumping.doJumping){
			grounded = false;
			aiJumping.landSound = false;
			aiJumping.injured = false;
			aiJumping.dead = false;
		}
		if(a != null && hasWeapon){
			BroadcastMessage("WeaponChanged", SendMessageOptions.DontRequireReceiver);
			a.Stop ("aiming"+aiWeapons.weaponIndex);
			a.Stop ("shoot"+aiWeapons.weaponIndex);
			a.Stop ("reload"+aiWeapons.weaponIndex);
		}
	}
}
