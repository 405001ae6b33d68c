/*
 * Drives a first-person player each frame. It shapes keyboard or joystick input into a movement
 * vector for the CharacterMotor, tracks jumping, falling and landing with fall damage, starts idle
 * animations after a still spell, and handles aiming and firing. It also cross-fades per-weapon
 * stand, walk and run clips on the animated mesh. Start registers those clips under names built
 * from a kind and the weapon index, and Update plays them by the same names, so Start must run
 * first. Coroutines for reloading, weapon change and bomb deactivation set the static busy flag,
 * which Update reads to hold back firing, idling and hand snapping.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Shooter Engine/Player/FPS Animation")]
[Serializable]
public class FPSAnimation : MonoBehaviour
{
	/// <summary>
	/// Static, so one flag is shared by every instance of this component. Reloading, weapon change,
	/// bomb deactivation and ladder climbing set it, and while it is true firing and idle clips are
	/// blocked.
	/// </summary>
	[NonSerialized]
	public static bool busy;
	public FPSMovement fpsMovement = new FPSMovement();
	/// <summary>
	/// Seconds since the last fire or aim request after which a weapon other than 0 lowers its aim
	/// while moving faster than 0.6; zero or less turns this off.
	/// </summary>
	public float aimTime = 2f;
	/// <summary>
	/// When true, that automatic lowering of aim happens only while running, not while walking.
	/// </summary>
	public bool onlyWhenRun = true;
	/// <summary>
	/// When true, AimWeapons components are switched off while busy even if aim is set.
	/// </summary>
	public bool noAimWhenBusy;
	public Animation animatedMesh;
	/// <summary>
	/// Indexed by player.currentWeapon, so it needs an entry for every weapon index the player can
	/// select.
	/// </summary>
	public FPSAnims[] fpsAnims = new FPSAnims[1];
	public float standAnimsSpeed = 1f;
	public float walkAnimsSpeed = 1f;
	/// <summary>
	/// Scales the walkAim clip length used for head-bob speed and footstep spacing; larger values
	/// slow both.
	/// </summary>
	public float walkHeadBobMultiplier = 1f;
	public float runAnimsSpeed = 1f;
	public float runHeadBobMultiplier = 1f;
	public AnimationClip deactivateAnimation;
	public FPSJumping fpsJumping = new FPSJumping();
	public FPSIdle fpsIdle = new FPSIdle();
	public FPSLeftHand fpsLeftHand = new FPSLeftHand();
	public Transform leftFoot;
	public Transform rightFoot;
	public Transform playerObject;
	/// <summary>
	/// Crouched controller and body values applied by Crouch; the standing values are captured in
	/// Start.
	/// </summary>
	public float crouchedControllerHeight = 0.9f;
	public float crouchedControllerCenterY = 0.47f;
	public float crouchedPlayerObjectY = 0.8f;
	[HideInInspector]
	public bool moved;
	[HideInInspector]
	public Vector3 directionVector;
	[HideInInspector]
	public bool crouch;
	[HideInInspector]
	public bool grounded = true;
	[HideInInspector]
	public bool aim;
	[HideInInspector]
	public bool shoot;
	[HideInInspector]
	public bool gunIsEmpty;
	[HideInInspector]
	public bool stopWaiting;
	[HideInInspector]
	public bool inWater;
	[HideInInspector]
	public bool underWater;
	[HideInInspector]
	public float playerObjectPos;
	Transform t;
	CharacterController controller;
	CharacterMotor cm;
	Player player;
	FPSCamera fpsCam;
	FadeGUITexture crosshair;
	AimWeapons[] aimWeapons;
	WaterInteractions waterScript;
	UnderwaterEffects underwaterScript;
	FootPrints footprintsScript;
	ArmIK armIK;
	float velocityMagnitude;
	GameObject ladderTop;
	/// <summary>
	/// True when not on a ladder. OnTriggerStay starts climbing only while it is true, and the
	/// top-of-ladder trigger acts only while it is false.
	/// </summary>
	bool offLadder = true;
	bool waiting;
	bool deactivate;
	bool run;
	bool readyToFire;
	float lastFireTime;
	/// <summary>
	/// Time.time at which the next footstep is due.
	/// </summary>
	float footstepTimer;
	/// <summary>
	/// Alternates which foot gets the next footprint.
	/// </summary>
	bool swapFoot;
	/// <summary>
	/// Standing controller height, center Y and body Y saved in Start and restored by Crouch when
	/// standing up.
	/// </summary>
	float currControllerHeight;
	float currControllerCenterY;
	float currPlayerObjectY;
	float playerObjectVelocity;
	/// <summary>
	/// AudioSource volume captured in Start; jump, land and idle sounds play at it.
	/// </summary>
	float vol;

	/// <summary>
	/// Caches components, seeds the camera angles from the current rotation, saves the standing
	/// dimensions and registers clips. Stand, walk, run and idle clips use layer 2, jumping layer
	/// 3, and shoot, reload, change and deactivate clips layer 4, so the higher layers override the
	/// base poses.
	/// </summary>
	public virtual void Start()
	{
		t = transform;
		controller = GetComponent<CharacterController>();
		cm = GetComponent<CharacterMotor>();
		fpsCam = GetComponentInChildren<FPSCamera>();
		player = GetComponent<Player>();
		if (player.playerGUI.crosshairGUI != null)
			crosshair = player.playerGUI.crosshairGUI.GetComponent<FadeGUITexture>();
		aimWeapons = GetComponentsInChildren<AimWeapons>(true);
		waterScript = GetComponentInChildren<WaterInteractions>();
		underwaterScript = (UnderwaterEffects)FindObjectOfType(typeof(UnderwaterEffects));
		footprintsScript = GetComponentInChildren<FootPrints>();
		armIK = GetComponent<ArmIK>();
		// Falls back to the first Animation in children when none is assigned or the assigned
		// one's object is inactive.
		if (animatedMesh == null || !animatedMesh.gameObject.active)
			animatedMesh = GetComponentInChildren<Animation>();
		if (footprintsScript != null)
		{
			footprintsScript.leftFoot = leftFoot;
			footprintsScript.rightFoot = rightFoot;
			footprintsScript.alternative = false;
		}
		fpsCam.x = t.localRotation.eulerAngles.y;
		fpsCam.y = t.localRotation.eulerAngles.x;
		fpsJumping.currJumpHeight = cm.jumping.baseHeight;
		currControllerHeight = controller.height;
		currControllerCenterY = controller.center.y;
		currPlayerObjectY = playerObject.localPosition.y;
		playerObjectPos = currPlayerObjectY;
		vol = this.audio.volume;
		// Mobile platforms drop keyboard input and rely on the joysticks.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			fpsMovement.useKeyboard = false;
		if (player.currentWeapon == 0 && player.weapons[0].hasWeapon)
			aim = true;
		// Names combine a kind and the weapon index, so for i = 1 the walk clip becomes "walk1";
		// Update rebuilds the same strings from player.currentWeapon.
		for (int i = 0; i < fpsAnims.Length; i ++)
		{
			SetupAnimation(fpsAnims[i].standAnim, "stand" + i, 2, standAnimsSpeed);
			SetupAnimation(fpsAnims[i].standAimAnim, "standAim" + i, 2, standAnimsSpeed);
			SetupAnimation(fpsAnims[i].standShootAnim, "standShoot" + i, 4, 1f);
			SetupAnimation(fpsAnims[i].walkAnim, "walk" + i, 2, walkAnimsSpeed);
			SetupAnimation(fpsAnims[i].walkAimAnim, "walkAim" + i, 2, walkAnimsSpeed);
			SetupAnimation(fpsAnims[i].walkShootAnim, "walkShoot" + i, 4, 1f);
			SetupAnimation(fpsAnims[i].runAnim, "run" + i, 2, runAnimsSpeed);
			SetupAnimation(fpsAnims[i].runAimAnim, "runAim" + i, 2, runAnimsSpeed);
			SetupAnimation(fpsAnims[i].runShootAnim, "runShoot" + i, 4, 1f);
			SetupAnimation(fpsAnims[i].reloadAnim, "reload" + i, 4, 1f);
			SetupAnimation(fpsAnims[i].changeWeaponAnim, "changeWeapon" + i, 4, 1f);
		}
		if (deactivateAnimation != null)
		{
			animatedMesh[deactivateAnimation.name].wrapMode = WrapMode.ClampForever;
			animatedMesh[deactivateAnimation.name].layer = 4;
		}
		if (fpsJumping.jumpingAnimation != null)
		{
			animatedMesh[fpsJumping.jumpingAnimation.name].wrapMode = WrapMode.PingPong;
			animatedMesh[fpsJumping.jumpingAnimation.name].layer = 3;
			// Jump handling in Update runs only when a jumping clip is assigned.
			fpsJumping.doJumping = true;
		}
		if (fpsIdle.idleAnimations.Length != 0)
		{
			foreach (AnimationClip anim in fpsIdle.idleAnimations)
			{
				animatedMesh[anim.name].wrapMode = WrapMode.PingPong;
				animatedMesh[anim.name].layer = 2;
			}
			// Idle handling runs only when at least one idle clip exists.
			fpsIdle.doWaiting = true;
		}
		animatedMesh.playAutomatically = false;
	}

	/// <summary>
	/// Adds the clip under the new name, clamped to hold its last frame, on the given layer and
	/// speed. A null clip is skipped and leaves no state by that name, which is why Update checks
	/// the fpsAnims entry before using most names.
	/// </summary>
	public virtual void SetupAnimation(AnimationClip animationClip, string newName, int animLayer, float speed)
	{
		if (animationClip != null)
		{
			animatedMesh.AddClip(animationClip, newName);
			animatedMesh[newName].wrapMode = WrapMode.ClampForever;
			animatedMesh[newName].layer = animLayer;
			animatedMesh[newName].speed = speed;
		}
	}

	public virtual void Update()
	{
		// Skips paused frames, which also keeps the timers below from advancing.
		if (Time.deltaTime == 0 || Time.timeScale == 0)
			return;
		velocityMagnitude = controller.velocity.magnitude;
		if (waterScript != null)
		{
			inWater = waterScript.inWater;
			if (footprintsScript != null)
				footprintsScript.inWater = inWater;
		}
		if (underwaterScript != null)
		{
			if (waterScript != null)
				underWater = waterScript.raycastPos.y < underwaterScript.waterLevel;
			else
				underWater = t.position.y + controller.height * 0.5f + controller.center.y < underwaterScript.waterLevel;
			if (footprintsScript != null)
				footprintsScript.underWater = underWater;
		}
		if (!moved)
		{
			if (fpsMovement.movementJoystick != null)
				directionVector = cm.ladderClimbing ? new Vector3(0, fpsMovement.movementJoystick.position.y, 0) : new Vector3(fpsMovement.movementJoystick.position.x, 0, fpsMovement.movementJoystick.position.y);
			if (fpsMovement.useKeyboard)
				directionVector = cm.ladderClimbing ? new Vector3(0, Input.GetAxis("Vertical"), 0) : new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			// Normalizes, clamps the length to 1 and squares it, giving finer control for small
			// pushes: a stick at length 0.5 becomes 0.25, and a diagonal key press of length about
			// 1.41 becomes 1.
			if (directionVector != Vector3.zero)
			{
				float directionLength = directionVector.magnitude;
				directionVector /= directionLength;
				directionLength = Mathf.Min(1, directionLength);
				directionLength = directionLength * directionLength;
				directionVector *= directionLength;
			}
			// Shift inverts the default gait: with defaultIsWalk false, holding shift walks; with
			// it true, holding shift runs. Looking down sights always walks.
			if (FPSCamera.downSight || (Input.GetKey("left shift") || Input.GetKey("right shift")) != fpsMovement.defaultIsWalk)
			{
				directionVector *= fpsMovement.walkMultiplier;
				run = false;
			}
			else
				run = true;
			if (crouch || FPSCamera.downSight)
				directionVector *= fpsMovement.crouchMultiplier;
			// Water slows movement when deeper than depthToReduceSpeed or when under water; the
			// walk, crouch and water multipliers stack.
			if (waterScript != null && waterScript.waterDepth > fpsMovement.depthToReduceSpeed || underWater)
				directionVector *= fpsMovement.waterMultiplier;
			// Rotated from local to world space by the player's rotation.
			cm.inputMoveDirection = t.rotation * directionVector;
		}
		if (fpsJumping.doJumping)
		{
			// A double tap on the jump joystick drops aim if released while aiming, or jumps if
			// held while not aiming. canJump stays false until the stick is released with no taps,
			// so holding does not repeat the jump.
			if (aim && fpsMovement.jumpJoystick != null && fpsMovement.jumpJoystick.tapCount == 2 && !fpsMovement.jumpJoystick.IsFingerDown())
				aim = false;
			else if (!aim && fpsJumping.canJump && fpsMovement.jumpJoystick != null && fpsMovement.jumpJoystick.tapCount == 2 && fpsMovement.jumpJoystick.IsFingerDown())
			{
				Jump();
				fpsJumping.canJump = false;
			}
			if (fpsMovement.jumpJoystick != null && fpsMovement.jumpJoystick.tapCount == 0 && !fpsMovement.jumpJoystick.IsFingerDown())
				fpsJumping.canJump = true;
			cm.inputJump = Input.GetButton("Jump") || fpsJumping.doJump;
			// The branches cover a jump from the ground, walking off an edge, landing, a short
			// fall and a long fall.
			if (grounded && (Input.GetButtonDown("Jump") || fpsJumping.doJump))
			{
				fpsJumping.doJump = false;
				cm.ladderClimbing = false;
				grounded = false;
				fpsJumping.jump = true;
				if (fpsJumping.jumpingSound != null)
					this.audio.PlayOneShot(fpsJumping.jumpingSound, vol);
				animatedMesh.CrossFade(fpsJumping.jumpingAnimation.name, 0.1f);
				animatedMesh[fpsJumping.jumpingAnimation.name].time = 0;
				animatedMesh[fpsJumping.jumpingAnimation.name].wrapMode = WrapMode.PingPong;
			}
			else if (grounded && !cm.grounded)
				grounded = false;
			else if (!grounded && cm.grounded)
			{
				// Landing effects apply only after a fall longer than fallTimeThreshold; injury
				// deals half of the maximum hit points and a deadly fall twice them, and neither
				// applies under water.
				if (fpsJumping.fallingTimer > fpsJumping.fallTimeThreshold)
				{
					if (fpsJumping.landSound)
					{
						if (fpsJumping.landingSound != null && !inWater && !underWater)
							this.audio.PlayOneShot(fpsJumping.landingSound, vol);
						fpsJumping.landSound = false;
					}
					if (fpsJumping.injured)
					{
						if (!underWater)
							BroadcastMessage("ApplyDamage", 0.5f * player.playerHealth.maximumHitPoints);
						fpsJumping.injured = false;
					}
					if (fpsJumping.dead)
					{
						if (!underWater)
							BroadcastMessage("ApplyDamage", 2f * player.playerHealth.maximumHitPoints);
						fpsJumping.dead = false;
					}
				}
				// Same as jump or a fall past the threshold: the clip was started by one of these,
				// while a short drop never started it.
				if (fpsJumping.jump || (!fpsJumping.jump && fpsJumping.fallingTimer > fpsJumping.fallTimeThreshold))
					animatedMesh.Stop(fpsJumping.jumpingAnimation.name);
				fpsJumping.fallingTimer = 0;
				fpsJumping.jump = false;
				fpsJumping.superJump = false;
				// Restores the jump height that SuperJump may have raised.
				cm.jumping.baseHeight = fpsJumping.currJumpHeight;
				playerObjectPos = !crouch ? currPlayerObjectY : crouchedPlayerObjectY;
				// Landing off a ladder clears busy, which ladder climbing had set.
				if (!cm.ladderClimbing)
				{
					offLadder = true;
					busy = false;
				}
				grounded = true;
			}
			else if (!grounded && fpsJumping.fallingTimer < fpsJumping.fallTimeThreshold)
			{
				// When a fall without a jump crosses the threshold, the jumping clip starts from
				// frame 0.
				fpsJumping.fallingTimer += Time.deltaTime;
				if (fpsJumping.fallingTimer >= fpsJumping.fallTimeThreshold && !fpsJumping.jump)
				{
					animatedMesh.CrossFade(fpsJumping.jumpingAnimation.name, 0.2f);
					animatedMesh[fpsJumping.jumpingAnimation.name].time = 0;
					animatedMesh[fpsJumping.jumpingAnimation.name].wrapMode = WrapMode.PingPong;
				}
			}
			else if (!grounded && fpsJumping.fallingTimer >= fpsJumping.fallTimeThreshold)
			{
				fpsJumping.fallingTimer += Time.deltaTime;
				// During a long fall the body drops toward the crouched height, or 0.2 below it
				// when already crouched.
				playerObjectPos = !crouch ? crouchedPlayerObjectY : crouchedPlayerObjectY - 0.2f;
				// Timed from the start of the fall: past 0.5 seconds a landing sound is queued;
				// past injuredTimeThreshold or deadTimeThreshold damage is queued, unless the fall
				// came from a super jump or fallingDamage is off.
				if (fpsJumping.fallingTimer > 0.5f)
					fpsJumping.landSound = true;
				if (fpsJumping.fallingTimer > fpsJumping.injuredTimeThreshold && !fpsJumping.superJump && fpsJumping.fallingDamage)
					fpsJumping.injured = true;
				if (fpsJumping.fallingTimer > fpsJumping.deadTimeThreshold && !fpsJumping.superJump && fpsJumping.fallingDamage)
					fpsJumping.dead = true;
			}
		}
		if (fpsIdle.doWaiting)
		{
			// Any activity resets the idle timer and stops a playing idle clip and its sound.
			if (velocityMagnitude > 0 || aim || busy || !grounded || crouch || stopWaiting || cm.ladderClimbing)
			{
				if (waiting)
				{
					animatedMesh.Stop(fpsIdle.waitingAnimation);
					if (fpsIdle.idleSounds.Length != 0)
						this.audio.Stop();
				}
				fpsIdle.idleTimer = Time.time;
				waiting = false;
			}
			// A new idle clip starts after staying still longer than idleTimeThreshold, during the
			// intro, or when the current idle clip reaches its end. The same random index picks
			// the sound from idleSounds.
			if (!waiting && (LevelStatus.introIsPlaying || Time.time > fpsIdle.idleTimer + fpsIdle.idleTimeThreshold) ||
				waiting && !(animatedMesh[fpsIdle.waitingAnimation].time < animatedMesh[fpsIdle.waitingAnimation].length))
			{
				int index = UnityEngine.Random.Range(0, fpsIdle.idleAnimations.Length);
				fpsIdle.waitingAnimation = fpsIdle.idleAnimations[index].name;
				animatedMesh[fpsIdle.waitingAnimation].time = 0;
				animatedMesh.CrossFade(fpsIdle.waitingAnimation, 0.3f);
				if (fpsIdle.idleSounds.Length != 0 && fpsIdle.idleSounds[index] != null && !LevelStatus.introIsPlaying)
				{
					this.audio.clip = fpsIdle.idleSounds[index];
					this.audio.volume = vol;
					this.audio.Play();
				}
				else
					this.audio.Stop();
				waiting = true;
			}
		}
		// Weapon logic runs only when weapon slot 0 is held or another weapon is selected;
		// otherwise aim and shoot are cleared.
		if (player.weapons[0].hasWeapon || player.currentWeapon != 0)
		{
			if (Screen.lockCursor && Input.GetButtonDown("DropWeapon"))
				player.Drop(player.currentWeapon, true);
			// DownSight raises aim. For weapon 0, DownSight or Fire2 lowers it; for other weapons
			// DownSight lowers it only when not looking down sights.
			if (Screen.lockCursor && Input.GetButtonDown("DownSight") && !aim)
			{
				lastFireTime = Time.time;
				aim = true;
			}
			else if (Screen.lockCursor && ((player.currentWeapon == 0 && (Input.GetButtonDown("DownSight") || Input.GetButtonDown("Fire2"))) || (player.currentWeapon != 0 && Input.GetButtonDown("DownSight") && !FPSCamera.downSight)) && aim)
				aim = false;
			// True while Fire1 is held with the cursor locked, or while a double tap on the fire
			// joystick is held.
			bool autoFire = (Screen.lockCursor && Input.GetButton("Fire1")) || (fpsMovement.fireJoystick != null && fpsMovement.fireJoystick.tapCount >= 2 && fpsMovement.fireJoystick.IsFingerDown());
			// The first fire press while not aiming only raises aim with readyToFire false, so it
			// does not fire. The next Fire1 press sets readyToFire, and holding Fire1 then
			// broadcasts Fire every frame.
			if (!aim && (Screen.lockCursor && Input.GetButtonDown("Fire1") || (fpsMovement.fireJoystick != null && fpsMovement.fireJoystick.tapCount >= 2 && !fpsMovement.fireJoystick.IsFingerDown())))
			{
				lastFireTime = Time.time;
				readyToFire = false;
				aim = true;
			}
			else if (aim)
			{
				// Firing needs busy to be false and, for weapons other than 0, the camera not
				// flagged too close.
				if (!busy && (player.currentWeapon != 0 ? !CameraAimTargets.tooClose : true))
				{
					if (fpsMovement.fireJoystick != null && fpsMovement.fireJoystick.tapCount >= 2 && fpsMovement.fireJoystick.IsFingerDown())
					{
						BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
						lastFireTime = Time.time;
						readyToFire = true;
					}
					if (readyToFire && Screen.lockCursor && Input.GetButton("Fire1"))
					{
						BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
						lastFireTime = Time.time;
					}
				}
				if (Screen.lockCursor && Input.GetButtonDown("Fire1"))
					readyToFire = true;
			}
			// Weapon 0 derives shooting from input here; other weapons report their own shoot
			// flag.
			shoot = player.currentWeapon == 0 ? readyToFire && !busy && autoFire : player.weapons[player.currentWeapon].weapon.shoot;
			if (shoot)
			{
				// When shoot and aim clips have equal length, the shoot clip starts at the aim
				// clip's time to stay at the same point in the cycle. Weapon 0 blends over 0.2
				// seconds and others switch at once.
				if (velocityMagnitude > 0.6f && !run && fpsAnims[player.currentWeapon].walkShootAnim != null)
				{
					if (animatedMesh["walkShoot" + player.currentWeapon].length == animatedMesh["walkAim" + player.currentWeapon].length)
						animatedMesh["walkShoot" + player.currentWeapon].time = animatedMesh["walkAim" + player.currentWeapon].time;
					if (player.currentWeapon == 0)
						animatedMesh.CrossFade("walkShoot" + player.currentWeapon, 0.2f);
					else
						animatedMesh.CrossFade("walkShoot" + player.currentWeapon, 0f);
				}
				else if (velocityMagnitude > 0.6f && run && fpsAnims[player.currentWeapon].runShootAnim != null)
				{
					if (animatedMesh["runShoot" + player.currentWeapon].length == animatedMesh["runAim" + player.currentWeapon].length)
						animatedMesh["runShoot" + player.currentWeapon].time = animatedMesh["runAim" + player.currentWeapon].time;
					if (player.currentWeapon == 0)
						animatedMesh.CrossFade("runShoot" + player.currentWeapon, 0.2f);
					else
						animatedMesh.CrossFade("runShoot" + player.currentWeapon, 0f);
				}
				else if (fpsAnims[player.currentWeapon].standShootAnim != null)
				{
					if (animatedMesh["standShoot" + player.currentWeapon].length == animatedMesh["standAim" + player.currentWeapon].length)
						animatedMesh["standShoot" + player.currentWeapon].time = animatedMesh["standAim" + player.currentWeapon].time;
					if (player.currentWeapon == 0)
						animatedMesh.CrossFade("standShoot" + player.currentWeapon, 0.2f);
					else
						animatedMesh.CrossFade("standShoot" + player.currentWeapon, 0f);
				}
			}
			else if (fpsAnims[player.currentWeapon].walkShootAnim != null && animatedMesh.IsPlaying("walkShoot" + player.currentWeapon))
				animatedMesh.Stop("walkShoot" + player.currentWeapon);
			else if (fpsAnims[player.currentWeapon].runShootAnim != null && animatedMesh.IsPlaying("runShoot" + player.currentWeapon))
				animatedMesh.Stop("runShoot" + player.currentWeapon);
			else if (fpsAnims[player.currentWeapon].standShootAnim != null && animatedMesh.IsPlaying("standShoot" + player.currentWeapon))
				animatedMesh.Stop("standShoot" + player.currentWeapon);
			if (aim)
			{
				if (!CameraAimTargets.aimed)
					FPSCamera.downSight = false;
				// For weapons other than 0, aim drops once aimTime has passed since lastFireTime
				// while moving faster than 0.6, and with onlyWhenRun only while running.
				if (player.currentWeapon != 0 && aimTime > 0 && Time.time - lastFireTime > aimTime && velocityMagnitude > 0.6f)
					if (!onlyWhenRun ? true : run)
						aim = false;
			}
			else
				readyToFire = false;
			foreach (AimWeapons aimWeapon in aimWeapons)
				aimWeapon.on = noAimWhenBusy ? aim && !busy : aim;
			// Looking down sights forces aim on and keeps refreshing lastFireTime, so the aimTime
			// timeout cannot lower aim meanwhile.
			if (FPSCamera.downSight)
			{
				aim = true;
				lastFireTime = Time.time;
			}
			if (crosshair != null)
				crosshair.Fade(aim && !busy && CameraAimTargets.aimed && !FPSCamera.downSight);
			// Snaps the left hand to the weapon's left arm position if it has one, while not busy
			// or while aiming, depending on alwaysSnapHandToWeapon. In the air this needs
			// includingJump; on the ground, not idling or includingIdle. Otherwise the IK
			// adjustment is 0.
			if (armIK != null && player.currentWeapon != 0 && player.weapons[player.currentWeapon].weapon.leftArmPos != null
				&& (fpsLeftHand.alwaysSnapHandToWeapon ? !busy : aim)
				&& ((!grounded ? fpsLeftHand.includingJump : !waiting) || (fpsLeftHand.includingIdle && waiting)))
			{
				armIK.arms[0].aimWeapon = player.weapons[player.currentWeapon].weapon.leftArmPos;
				armIK.arms[0].adjustment = 1;
			}
			else
			{
				if (armIK != null)
					armIK.arms[0].adjustment = 0;
			}
		}
		else
		{
			aim = false;
			this.shoot = false;
		}
		// Above speed 0.6 the run flag picks walk or run clips; slower, a stand clip plays unless
		// an idle clip is running.
		if (velocityMagnitude > 0.6f && !run)
		{
			if (!aim && fpsAnims[player.currentWeapon].walkAnim != null)
				animatedMesh.CrossFade("walk" + player.currentWeapon, 0.2f);
			else if (fpsAnims[player.currentWeapon].walkAimAnim != null)
				animatedMesh.CrossFade("walkAim" + player.currentWeapon, 0.2f);
			// Reads the walkAim state's length even when walkAnim is playing. Speed 1, multiplier
			// 1 and a 1 second clip give π / 0.5 = 2π.
			fpsCam.headBobSpeed = walkAnimsSpeed * Mathf.PI / (0.5f * walkHeadBobMultiplier * animatedMesh["walkAim" + player.currentWeapon].length);
			// Footprints alternate feet and are skipped on a ladder, while OnFootStrike still
			// fires. The next step is due after half the scaled clip length over speed: 0.5
			// seconds for a 1 second clip at speed 1.
			if (grounded && Time.time > footstepTimer)
			{
				if (leftFoot != null && swapFoot)
				{
					if (!cm.ladderClimbing)
						BroadcastMessage("FootPrint", leftFoot, SendMessageOptions.DontRequireReceiver);
					swapFoot = !swapFoot;
				}
				else if (rightFoot != null)
				{
					if (!cm.ladderClimbing)
						BroadcastMessage("FootPrint", rightFoot, SendMessageOptions.DontRequireReceiver);
					swapFoot = !swapFoot;
				}
				BroadcastMessage("OnFootStrike", SendMessageOptions.DontRequireReceiver);
				footstepTimer = Time.time + 0.5f * walkHeadBobMultiplier * animatedMesh["walkAim" + player.currentWeapon].length / walkAnimsSpeed;
			}
		}
		else if (velocityMagnitude > 0.6f && run)
		{
			if (!aim && fpsAnims[player.currentWeapon].runAnim != null)
				animatedMesh.CrossFade("run" + player.currentWeapon, 0.2f);
			else if (fpsAnims[player.currentWeapon].runAimAnim != null)
				animatedMesh.CrossFade("runAim" + player.currentWeapon, 0.2f);
			// Same timing as walking, using the runAim length and the run speed and multiplier.
			fpsCam.headBobSpeed = runAnimsSpeed * Mathf.PI / (0.5f * runHeadBobMultiplier * animatedMesh["runAim" + player.currentWeapon].length);
			if (grounded && Time.time > footstepTimer)
			{
				if (leftFoot != null && swapFoot)
				{
					if (!cm.ladderClimbing)
						BroadcastMessage("FootPrint", leftFoot, SendMessageOptions.DontRequireReceiver);
					swapFoot = !swapFoot;
				}
				else if (rightFoot != null)
				{
					if (!cm.ladderClimbing)
						BroadcastMessage("FootPrint", rightFoot, SendMessageOptions.DontRequireReceiver);
					swapFoot = !swapFoot;
				}
				BroadcastMessage("OnFootStrike", SendMessageOptions.DontRequireReceiver);
				footstepTimer = Time.time + 0.5f * runHeadBobMultiplier * animatedMesh["runAim" + player.currentWeapon].length / runAnimsSpeed;
			}
		}
		else if (!waiting)
		{
			if (!aim && fpsAnims[player.currentWeapon].standAnim != null)
				animatedMesh.CrossFade("stand" + player.currentWeapon, 0.2f);
			else if (fpsAnims[player.currentWeapon].standAimAnim != null)
				animatedMesh.CrossFade("standAim" + player.currentWeapon, 0.2f);
		}
		// Eases playerObject's local Y toward playerObjectPos, over jumpLandCrouchTime in the air
		// and 0.2 seconds on the ground.
		float newPlayerObjectY = Mathf.SmoothDamp(playerObject.localPosition.y, playerObjectPos, ref playerObjectVelocity, !grounded ? fpsJumping.jumpLandCrouchTime : 0.2f);
		playerObject.localPosition = new Vector3(playerObject.localPosition.x, newPlayerObjectY, playerObject.localPosition.z);
		if (Input.GetButtonDown("Crouch"))
			Crouch();
	}

	/// <summary>
	/// Toggles between crouched settings and the standing values saved in Start, for controller
	/// height, center Y and body target Y. It does nothing in the air or on a ladder, so a toggle
	/// asked for then is lost.
	/// </summary>
	public virtual void Crouch()
	{
		if (!grounded || cm.ladderClimbing)
			return;
		if (!crouch)
		{
			controller.height = crouchedControllerHeight;
			Vector3 center = controller.center;
			center.y = crouchedControllerCenterY;
			controller.center = center;
			playerObjectPos = crouchedPlayerObjectY;
			crouch = true;
		}
		else
		{
			controller.height = currControllerHeight;
			Vector3 center = controller.center;
			center.y = currControllerCenterY;
			controller.center = center;
			playerObjectPos = currPlayerObjectY;
			crouch = false;
		}
	}

	/// <summary>
	/// Takes over movement by setting moved, turns toward position on the horizontal plane, and
	/// walks forward until within minDistance and facing within 5 degrees. Inside minDistance
	/// movement stops while turning continues. moved stays true during a bomb deactivation so
	/// DeactivateBomb keeps control.
	/// </summary>
	public virtual IEnumerator MovePlayer(Vector3 position, float minDistance)
	{
		moved = true;
		while (true)
		{
			Vector3 direction = position - t.position;
			direction.y = 0;
			float angle = Vector3.Angle(t.forward, direction);
			float distance = Vector3.Distance(t.position, position);
			if (angle < 5 && distance <= minDistance)
			{
				cm.inputMoveDirection = Vector3.zero;
				if (!deactivate)
					moved = false;
				yield break;
			}
			Vector3 facingDirection = direction;
			if (facingDirection.magnitude > 1)
				facingDirection = facingDirection.normalized;
			UpdateFacingDirection(facingDirection);
			Vector3 directionVector = Vector3.forward;
			if (directionVector.magnitude > 1)
				directionVector = directionVector.normalized;
			if (distance > minDistance)
				cm.inputMoveDirection = t.TransformDirection(directionVector);
			else
				cm.inputMoveDirection = Vector3.zero;
			yield return null;
		}
	}

	/// <summary>
	/// Turns toward facingDirection by at most maxRotationSpeed degrees per second, scaled in the
	/// air by air over ground acceleration: 180 with 2 over 10 gives 36. Squared lengths of 0.01 or
	/// less are ignored.
	/// </summary>
	public virtual void UpdateFacingDirection(Vector3 facingDirection)
	{
		if (facingDirection.sqrMagnitude > 0.01f)
		{
			float maxRotationSpeed = !cm.grounded ? fpsMovement.maxRotationSpeed * cm.movement.maxAirAcceleration / cm.movement.maxGroundAcceleration : fpsMovement.maxRotationSpeed;
			Vector3 newFacingDirection = ConstantSlerp(t.forward, facingDirection, maxRotationSpeed * Time.deltaTime);
			newFacingDirection = ProjectOntoPlane(newFacingDirection, t.up);
			t.rotation = Quaternion.LookRotation(newFacingDirection, t.up);
		}
	}

	/// <summary>
	/// Removes the component along normal, leaving the part of v in the plane.
	/// </summary>
	public virtual Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal)
	{
		return v - Vector3.Project(v, normal);
	}

	/// <summary>
	/// Moves a fixed angle per call: a 10 degree step across a 40 degree gap gives 0.25, and a 50
	/// degree step is capped at 1, landing on to.
	/// </summary>
	public virtual Vector3 ConstantSlerp(Vector3 from, Vector3 to, float angle)
	{
		float value = Mathf.Min(1, angle / Vector3.Angle(from, to));
		return Vector3.Slerp(from, to, value);
	}

	/// <summary>
	/// Holds busy for reloadTime seconds while the reload clip plays, then stops it if still
	/// playing and clears gunIsEmpty and busy. currentWeapon is read again after the wait.
	/// </summary>
	public virtual IEnumerator Reloading(float reloadTime)
	{
		busy = true;
		if (fpsAnims[player.currentWeapon].reloadAnim != null)
			animatedMesh.CrossFade("reload" + player.currentWeapon, 0.2f);
		yield return new WaitForSeconds(reloadTime);
		if (fpsAnims[player.currentWeapon].reloadAnim != null && animatedMesh.IsPlaying("reload" + player.currentWeapon))
			animatedMesh.Stop("reload" + player.currentWeapon);
		gunIsEmpty = false;
		busy = false;
	}

	/// <summary>
	/// Holds busy while the change clip plays, waiting timeForChangeWeapon or the clip length.
	/// Unless a deactivation runs, weapon 0 is then aimed and busy and gunIsEmpty cleared;
	/// otherwise DeactivateBomb clears busy itself.
	/// </summary>
	public virtual IEnumerator WeaponChanged()
	{
		busy = true;
		if (animatedMesh == null || !animatedMesh.gameObject.active)
			animatedMesh = GetComponentInChildren<Animation>();
		if (fpsAnims[player.currentWeapon].changeWeaponAnim != null)
			animatedMesh.CrossFade("changeWeapon" + player.currentWeapon, 0.2f);
		if (fpsAnims[player.currentWeapon].setTimeForChange)
			yield return new WaitForSeconds(fpsAnims[player.currentWeapon].timeForChangeWeapon);
		else
			yield return new WaitForSeconds(animatedMesh["changeWeapon" + player.currentWeapon].length);
		if (fpsAnims[player.currentWeapon].changeWeaponAnim != null && animatedMesh.IsPlaying("changeWeapon" + player.currentWeapon))
			animatedMesh.Stop("changeWeapon" + player.currentWeapon);
		if (!deactivate)
		{
			if (player.currentWeapon == 0)
				aim = true;
			gunIsEmpty = false;
			busy = false;
		}
	}

	/// <summary>
	/// Holds the player crouched and still, runs WeaponChanged to completion, hides the weapon and
	/// plays the deactivate clip for the rest of deactivateTime. Then it reselects the weapon,
	/// stands only if it had crouched, and clears the flags. With deactivateTime 5 and a 1 second
	/// change, the clip plays for 4 seconds.
	/// </summary>
	public virtual IEnumerator DeactivateBomb(float deactivateTime)
	{
		deactivate = true;
		busy = true;
		moved = true;
		bool wasCrouch = false;
		if (!crouch)
			Crouch();
		else
			wasCrouch = true;
		yield return StartCoroutine(WeaponChanged());
		BroadcastMessage("HideCurrentWeapon", SendMessageOptions.DontRequireReceiver);
		animatedMesh.CrossFade(deactivateAnimation.name, 0);
		if (fpsAnims[player.currentWeapon].setTimeForChange)
			yield return new WaitForSeconds(deactivateTime - fpsAnims[player.currentWeapon].timeForChangeWeapon);
		else
			yield return new WaitForSeconds(deactivateTime - animatedMesh["changeWeapon" + player.currentWeapon].length);
		animatedMesh.Stop(deactivateAnimation.name);
		BroadcastMessage("SelectCurrentWeapon", player.currentWeapon, SendMessageOptions.DontRequireReceiver);
		if (!wasCrouch)
			Crouch();
		moved = false;
		busy = false;
		deactivate = false;
	}

	/// <summary>
	/// Sets the flag that Reloading and WeaponChanged clear.
	/// </summary>
	public virtual void GunIsEmpty()
	{
		gunIsEmpty = true;
	}

	/// <summary>
	/// Swaps the default gait, which also swaps what holding shift does in Update.
	/// </summary>
	public virtual void Run()
	{
		fpsMovement.defaultIsWalk = !fpsMovement.defaultIsWalk;
	}

	/// <summary>
	/// Requests a jump that Update performs on the next grounded frame; ignored mid-jump or without
	/// a jumping clip.
	/// </summary>
	public virtual void Jump()
	{
		if (!fpsJumping.doJumping || fpsJumping.jump)
			return;
		fpsJumping.doJump = true;
	}

	/// <summary>
	/// Raises the motor's jump height until landing restores currJumpHeight; superJump also cancels
	/// fall damage for that fall.
	/// </summary>
	public virtual void SuperJump(float superHeight)
	{
		if (!fpsJumping.doJumping || fpsJumping.superJump)
			return;
		cm.jumping.baseHeight = superHeight;
		fpsJumping.superJump = true;
		fpsJumping.doJump = true;
	}

	/// <summary>
	/// Runs one second after reaching the ladder top: re-enables ladder detection and sends
	/// ToggleTop again.
	/// </summary>
	public virtual void OffLadder()
	{
		offLadder = true;
		ladderTop.SendMessage("ToggleTop");
	}

	/// <summary>
	/// Reaching a TopLadder trigger while climbing toggles the top, clears climbing and busy, and
	/// schedules OffLadder one second later. offLadder stays false meanwhile, so OnTriggerStay
	/// cannot restart the climb.
	/// </summary>
	public virtual void OnTriggerEnter(Collider col)
	{
		if (!offLadder && col.tag == "TopLadder")
		{
			ladderTop = col.gameObject;
			ladderTop.SendMessage("ToggleTop");
			cm.ladderClimbing = false;
			busy = false;
			Invoke("OffLadder", 1);
			Debug.Log("OffLadder!");
		}
	}

	/// <summary>
	/// Staying in a Ladder trigger starts climbing once and sets busy; while climbing, Update maps
	/// vertical input to Y.
	/// </summary>
	public virtual void OnTriggerStay(Collider col)
	{
		if (col.transform.tag == "Ladder" && offLadder)
		{
			busy = true;
			cm.ladderClimbing = true;
			Debug.Log("Ladder!");
			offLadder = false;
		}
	}

	/// <summary>
	/// Resets state on death: camera angles and their inertial copies match the current rotation,
	/// pending fall effects are dropped, and aim, shoot and busy are cleared. Crouch undoes
	/// crouching only when grounded and not climbing, before the ladder climb is ended.
	/// </summary>
	public virtual void IsDead()
	{
		fpsCam.x = t.localRotation.eulerAngles.y;
		fpsCam.y = t.localRotation.eulerAngles.x;
		fpsCam.inertialX = fpsCam.x;
		fpsCam.inertialY = fpsCam.y;
		if (fpsJumping.doJumping)
		{
			fpsJumping.fallingTimer = 0;
			fpsJumping.landSound = false;
			fpsJumping.injured = false;
			fpsJumping.dead = false;
			animatedMesh.Stop(fpsJumping.jumpingAnimation.name);
		}
		aim = false;
		this.shoot = false;
		busy = false;
		if (crouch)
			Crouch();
		if (cm.ladderClimbing)
		{
			offLadder = true;
			cm.ladderClimbing = false;
		}
	}
}
