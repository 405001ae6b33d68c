/*
 * Drives the player rig scripts through simulated input and engine frames, then checks positions,
 * velocities, ammunition, GUI output and hit points. The scripts covered are first- and
 * third-person animation, cameras, movement, crouching, head bobbing, touch look and fall damage.
 * Each test builds its own scene: FpsPlayer lays a floor and assembles a first-person player whose
 * slot 1 holds the gun from Armed, and Mover gives a bare Movement controller on a floor. Axes and
 * buttons set through Input stay in force until cleared, so most tests set an input, run for a
 * span, then reset it before the next phase. The constructor zeroes the shared static flags first
 * because static fields outlive each test instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerRigTests : SceneTest {
	public PlayerRigTests() {
		FPSCamera.downSight = TPSCamera.downSight = TPSAnimation.busy = FPSAnimation.busy = false;
		CameraAimTargets.aimed = CameraAimTargets.tooClose = LevelStatus.introIsPlaying = false;
		GameStatus.gameType = GameType.Undefined;
		GameStatus.scrollSelectsWeapons = false;
	}

	/// <summary>
	/// Creates a child at the parent's origin; localPosition is reset after parenting, so the child
	/// sits on the parent wherever it was first spawned.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params System.Type[] types) {
		GameObject go = new GameObject(name, types);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
	/// <summary>
	/// Adds a one-second clip under the given name and returns it, so the same clip object can be
	/// assigned to an animation slot.
	/// </summary>
	static AnimationClip Clip(Animation anim, string name) {
		AnimationClip clip = new AnimationClip { name = name, length = 1 };
		anim.AddClip(clip, name);
		return clip;
	}
	/// <summary>
	/// Spawns a scaled box collider; with trigger true and a tag it gives the Ladder, Vault, Rail,
	/// Zipline and Ledge zones that the movement tests place near the player.
	/// </summary>
	static GameObject Box(string name, Vector3 at, Vector3 size, string tag = "Untagged", bool trigger = false) {
		BoxCollider box = Add<BoxCollider>(name);
		box.transform.position = at;
		box.transform.localScale = size;
		box.tag = tag;
		box.isTrigger = trigger;
		return box.gameObject;
	}
	/// <summary>
	/// Holds the button for exactly one frame and releases it for one frame, so both the press and
	/// the release are seen before the next input.
	/// </summary>
	static void Press(string button) {
		Input.SetButton(button, true);
		Engine.Step();
		Input.SetButton(button, false);
		Engine.Step();
	}

	// The player's gun, held in slot 1 and selected.
	static UniversalGun Armed(GameObject root) {
		UniversalGun gun = Child(root, "Gun", typeof(AudioSource), typeof(UniversalGun)).GetComponent<UniversalGun>();
		gun.bulletsLeft = 30;
		Player player = root.GetComponent<Player>();
		// Slot 0 stays an empty WeaponSlot while currentWeapon points at slot 1, so after a drop
		// the selection can be checked to fall back to 0.
		player.weapons = new[] { new Player.WeaponSlot(), new Player.WeaponSlot { hasWeapon = true, weapon = gun } };
		player.currentWeapon = 1;
		return gun;
	}

	// A scene's first-person player on a floor: slot 1 holds a UniversalGun, the camera is a child.
	static FPSAnimation FpsPlayer(float height) {
		// The floor is 1 thick and centred at y -0.5, so its top is at y 0; a standing player
		// rests at y 1, which is why the root starts at height + 1 and the tests expect y 1 after
		// landing.
		Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
		GameObject root = new GameObject("Player", typeof(CharacterController), typeof(CharacterMotor), typeof(AudioSource), typeof(Player), typeof(FPSPlayer), typeof(FPSAnimation));
		root.transform.position = new Vector3(0, height + 1, 0);
		FPSPlayer health = root.GetComponent<FPSPlayer>();
		health.maximumHitPoints = 100;
		health.addEachSecond = 0;
		health.healthGUI = Add<GUITexture>("Health");
		health.walkSounds = new[] { new AudioClip { length = 0.3f } };
		Child(root, "Camera", typeof(Camera), typeof(FPSCamera), typeof(CameraAimTargets)).tag = "MainCamera";
		root.GetComponent<Player>().playerGUI.crosshairGUI = Add<FadeGUITexture>("Crosshair").guiTexture;
		Animation mesh = Child(root, "Arms", typeof(Animation)).animation;
		Armed(root).bullet[0] = Prefab("Bullet");
		root.GetComponent<Player>().playerHealth = health;
		FPSAnimation anim = root.GetComponent<FPSAnimation>();
		anim.playerObject = mesh.transform;
		// Two animation sets are filled, each with stand, walk and run clips plus their aiming
		// variants.
		anim.fpsAnims = new FPSAnims[2];
		for (int i = 0; i < 2; i++)
			anim.fpsAnims[i] = new FPSAnims { standAnim = Clip(mesh, "s"), standAimAnim = Clip(mesh, "sa"), walkAnim = Clip(mesh, "w"), walkAimAnim = Clip(mesh, "wa"), runAnim = Clip(mesh, "r"), runAimAnim = Clip(mesh, "ra") };
		anim.fpsJumping.jumpingAnimation = Clip(mesh, "jump");
		anim.fpsIdle.idleAnimations = new[] { Clip(mesh, "idle") };
		Screen.lockCursor = true;
		return anim;
	}

	/// <summary>
	/// Walking forward for a second must reach 10 on z, and the jump must rise past 1.3 and land
	/// back at y 1. The first 0.3 s hold of Fire1 only raises the gun, leaving 30 rounds; after a
	/// one-frame release the next 0.5 s hold fires 3 to 6 rounds.
	/// </summary>
	[Fact]
	public void FpsPlayerMovesJumpsFiresDropsItsGunAndClimbsALadder() {
		FPSAnimation anim = FpsPlayer(0);
		Transform t = anim.transform;
		Player player = anim.GetComponent<Player>();
		UniversalGun gun = player.weapons[1].weapon;
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Assert.Equal(10f, anim.GetComponent<CharacterController>().velocity.z, 1);
		Input.SetAxis("Vertical", 0);
		Engine.Run(1);
		Input.SetButton("Jump", true);
		Assert.True(Engine.Run(1, () => t.position.y > 1.3f));
		Input.SetButton("Jump", false);
		Assert.True(Engine.Run(2, () => anim.grounded));
		Assert.Equal(1f, t.position.y, 2);
		Input.SetButton("Fire1", true);
		Engine.Run(0.3f);
		Assert.True(anim.aim);
		Assert.Equal(30, gun.bulletsLeft);
		Input.SetButton("Fire1", false);
		Engine.Step();
		Input.SetButton("Fire1", true);
		Engine.Run(0.5f);
		Input.SetButton("Fire1", false);
		Assert.InRange(gun.bulletsLeft, 24, 27);
		GUITexture crosshair = player.playerGUI.crosshairGUI;
		Assert.True(crosshair.color.a <= 0);
		// The crosshair must be fully faded while firing into open space, and back to at least
		// half alpha within 0.6 s once a wall stands 5 ahead.
		GameObject wall = Box("Wall", t.position + Vector3.forward * 5, new Vector3(4, 4, 1));
		Engine.Run(0.6f);
		Assert.True(crosshair.color.a >= 0.5f);
		// With a thin box only 0.9 ahead, the next 0.5 s hold must spend no rounds.
		GameObject near = Box("Near", t.position + Vector3.forward * 0.9f, new Vector3(4, 4, 0.2f));
		int left = gun.bulletsLeft;
		Engine.Step();
		Input.SetButton("Fire1", true);
		Engine.Run(0.5f);
		Input.SetButton("Fire1", false);
		Assert.Equal(left, gun.bulletsLeft);
		// Both boxes are removed before the drop and the ladder climb that follow.
		Object.Destroy(wall);
		Object.Destroy(near);
		// After DropWeapon, slot 1 must be empty, the gun unparented and the selection back on
		// slot 0.
		Press("DropWeapon");
		Assert.False(player.weapons[1].hasWeapon);
		Assert.Null(gun.transform.parent);
		Assert.Equal(0, player.currentWeapon);
		// The ladder is a trigger 40 tall, one unit ahead. After 0.2 s of settling, forward input
		// must climb above 20 in 2.5 s and back input must return to y 1 in 4 s. Hit points must
		// still be 100, so the descent did no damage.
		Box("Ladder", t.position + Vector3.forward, new Vector3(2, 40, 2), "Ladder", true);
		Engine.Run(0.2f);
		Input.SetAxis("Vertical", 1);
		Engine.Run(2.5f);
		Assert.True(t.position.y > 20, "y " + t.position.y);
		Input.SetAxis("Vertical", -1);
		Engine.Run(4);
		Assert.Equal(1f, t.position.y, 2);
		Assert.Equal(100f, player.playerHealth.hitPoints);
		Assert.Empty(Engine.Errors);
	}

	// Two taps on a button; the second stays down until the returned finger lifts.
	static int DoubleTap(float x) {
		// Tap presses and lifts the first touch. The second is added and one frame stepped, so the
		// caller decides whether to end it at once or keep it held.
		Tap(x, Screen.height - 50);
		int second = Input.AddTouch(new Vector2(x, 50));
		Engine.Step();
		return second;
	}

	/// <summary>
	/// The pads made with Button at x 0 and 800 are tapped at x 50 and 850. A held jump double tap
	/// must lift the player over 1.3. A fire double tap released at once must only raise the gun
	/// with 30 rounds, and a held one must fire 3 to 6 rounds in 0.5 s.
	/// </summary>
	[Fact]
	public void DoubleTapsOnThePadsJumpRaiseTheGunAndFire() {
		FPSAnimation anim = FpsPlayer(0);
		UniversalGun gun = anim.GetComponent<Player>().weapons[1].weapon;
		anim.fpsMovement.jumpJoystick = Button(0);
		anim.fpsMovement.fireJoystick = Button(800);
		Engine.Run(0.5f);
		int finger = DoubleTap(50);
		Assert.True(Engine.Run(1, () => anim.transform.position.y > 1.3f));
		Input.EndTouch(finger);
		Assert.True(Engine.Run(2, () => anim.grounded));
		Input.EndTouch(DoubleTap(850));
		Engine.Run(0.5f);
		Assert.True(anim.aim);
		Assert.Equal(30, gun.bulletsLeft);
		DoubleTap(850);
		Engine.Run(0.5f);
		Assert.InRange(gun.bulletsLeft, 24, 27);
	}

	/// <summary>
	/// One frame of mouse movement, then one at rest, must leave the camera at yaw 10 and pitch 8
	/// and behind the player (z below -0.5). Each Camera press moves the camera between the head
	/// and the root. DownSight must bring the gun into scope within 3 s with a field of view of
	/// 7.5.
	/// </summary>
	[Fact]
	public void TpsAnimationDrivesTheCameraThatSwitchesViewAndSightsTheScope() {
		GameObject root = new GameObject("Player", typeof(Player), typeof(TPSAnimation));
		Transform head = Child(root, "Head").transform;
		TPSCamera cam = Child(root, "Camera", typeof(Camera), typeof(TPSCamera)).GetComponent<TPSCamera>();
		cam.fstTarget = head;
		cam.thdTarget = Child(root, "Pivot").transform;
		cam.thdTarget.localPosition = new Vector3(0, 1.5f, 0);
		UniversalGun gun = Armed(root);
		gun.sightTarget = Child(gun.gameObject, "Sight").transform;
		gun.scopeTexture = new Texture();
		Input.SetAxis("Mouse X", 2.5f);
		Input.SetAxis("Mouse Y", -5);
		Engine.Step();
		Input.SetAxis("Mouse X", 0);
		Input.SetAxis("Mouse Y", 0);
		Engine.Step();
		Assert.Equal(10f, cam.transform.eulerAngles.y, 2);
		Assert.Equal(8f, cam.transform.eulerAngles.x, 2);
		Assert.True(cam.transform.position.z < -0.5f, "behind: " + cam.transform.position);
		Press("Camera");
		Assert.Equal(head, cam.transform.parent);
		Press("Camera");
		Assert.Equal(root.transform, cam.transform.parent);
		Press("DownSight");
		Assert.True(Engine.Run(3, () => gun.inScope));
		Assert.Equal(7.5f, cam.camera.fieldOfView);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Same floor as FpsPlayer; the player starts at y 1 with only a CharacterController and
	/// Movement.
	/// </summary>
	static Movement Mover() {
		Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
		GameObject p = new GameObject("Player", typeof(CharacterController), typeof(Movement));
		p.transform.position = new Vector3(0, 1, 0);
		return p.GetComponent<Movement>();
	}
	/// <summary>
	/// True when any drawn GUI element carries exactly this text; matches are whole, so the ledge
	/// prompt is looked up with both sentences joined.
	/// </summary>
	static bool Shown(string text) { return GUI.drawn.Exists(d => d.text == text); }

	/// <summary>
	/// Forward input must give 4 on z, or 8 with left shift held, and space must lift the player
	/// above 2.5 before it lands again.
	/// </summary>
	[Fact]
	public void MovementWalksRunsJumpsAndVaultsWithItsPrompt() {
		Transform t = Mover().transform;
		CharacterController cc = t.GetComponent<CharacterController>();
		Input.SetAxis("Vertical", 1);
		Engine.Run(0.5f);
		Assert.Equal(4f, cc.velocity.z, 2);
		Input.SetKey("left shift", true);
		Engine.Run(0.5f);
		Assert.Equal(8f, cc.velocity.z, 2);
		Input.SetKey("left shift", false);
		Input.SetAxis("Vertical", 0);
		Input.SetKey(KeyCode.Space, true);
		Assert.True(Engine.Run(1, () => t.position.y > 2.5f));
		Input.SetKey(KeyCode.Space, false);
		Assert.True(Engine.Run(2, () => cc.isGrounded));
		// The vault trigger sits 1.5 ahead with its centre half a unit below the player. A slow
		// 0.2 forward nudge carries the player in until the prompt appears; E must then move it
		// more than 2 further within 1.5 s and clear the prompt.
		Box("Wall", t.position + new Vector3(0, -0.5f, 1.5f), new Vector3(4, 1, 1), "Vault", true);
		Input.SetAxis("Vertical", 0.2f);
		Assert.True(Engine.Run(1, () => Shown("Press E to vault")));
		Input.SetAxis("Vertical", 0);
		float z = t.position.z;
		Input.SetKey("e", true);
		Engine.Run(1.5f);
		Assert.True(t.position.z > z + 2, "vaulted to " + t.position);
		Assert.False(Shown("Press E to vault"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// A rail trigger spanning z 0 to 20 at height 2.3 must pull the player to y 1.6 within 0.5 s
	/// and show the drop prompt. A second of forward input moves it about 2 along, and space drops
	/// it below 1.01.
	/// </summary>
	[Fact]
	public void MovementRidesARailAndAZiplineWithTheirPrompts() {
		Transform t = Mover().transform;
		GameObject rail = Box("Rail", new Vector3(0, 2.3f, 10), new Vector3(1, 1, 20), "Rail", true);
		Engine.Run(0.5f);
		Assert.Equal(1.6f, t.position.y, 2);
		Assert.True(Shown("Press space to drop"));
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Assert.Equal(2f, t.position.z, 1);
		Input.SetAxis("Vertical", 0);
		Input.SetKey(KeyCode.Space, true);
		Assert.True(Engine.Run(1, () => t.position.y < 1.01f));
		Input.SetKey(KeyCode.Space, false);
		Object.Destroy(rail);
		// The zipline spans z 0 to 100; with no input it must carry the player more than 10 in 2 s
		// at the same height 1.6.
		Box("Zipline", new Vector3(0, 2.3f, 50), new Vector3(1, 1, 100), "Zipline", true);
		Engine.Run(0.1f);
		Assert.True(Shown("Press space to drop"));
		float z = t.position.z;
		Engine.Run(2);
		Assert.True(t.position.z > z + 10, "zipped to " + t.position);
		Assert.Equal(1.6f, t.position.y, 2);
		// A zipline turns the player to its heading; a rail more than 90 degrees off, to its reverse.
		foreach (var (tag, heading) in new[] { ("Zipline", 120f), ("Rail", 300f) }) {
			// Engine.Reset starts each case with a fresh player facing yaw 0. The box is turned to
			// 120, which is 120 degrees from that facing, so the rail case expects 120 + 180 =
			// 300.
			Engine.Reset();
			t = Mover().transform;
			Box(tag, new Vector3(0, 2.3f, 0), new Vector3(100, 1, 100), tag, true).transform.rotation = Quaternion.Euler(0, 120, 0);
			Engine.Run(0.5f);
			Assert.Equal(heading, t.eulerAngles.y, 1);
		}
	}

	[Fact]
	public void MovementHangsFromALedgeThenClimbsIt() {
		Transform t = Mover().transform;
		// The ledge box spans y 2.5 to 3.5 and z -0.5 to 0.5. The hang must settle at y 2 and z
		// -0.4, just in front of it, and W must climb above its top at 3.5.
		Box("Ledge", new Vector3(0, 3, 0), new Vector3(4, 1, 1), "Ledge", true);
		Engine.Run(0.2f);
		Input.SetKey(KeyCode.Space, true);
		Assert.True(Engine.Run(1, () => Shown("Press space to drop Press W to climb")));
		Input.SetKey(KeyCode.Space, false);
		Engine.Run(0.5f);
		Assert.Equal(2f, t.position.y, 1);
		Assert.Equal(-0.4f, t.position.z, 1);
		Input.SetKey("w", true);
		Assert.True(Engine.Run(1.5f, () => t.position.y > 3.5f));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Each click on the crouch button toggles the controller height. After 2 s the y position is
	/// half the height (0.8 gives 0.4, 2 gives 1), so the controller's bottom stays at y 0.
	/// </summary>
	[Fact]
	public void CrouchButtonLowersAndRaisesTheController() {
		CharacterController cc = Add<CharacterController>("Player");
		cc.transform.position = new Vector3(0, 1, 0);
		cc.gameObject.AddComponent<CrouchScript>();
		Engine.Step();
		Input.mousePosition = new Vector3(230, 50, 0);	// the button's centre on a 1024x768 screen
		for (int i = 0; i < 2; i++) {
			Input.SetMouseButton(0, true);
			Engine.Step();
			Input.SetMouseButton(0, false);
			Engine.Run(2);
			Assert.Equal(i == 0 ? 0.8f : 2f, cc.height, 2);
			Assert.Equal(i == 0 ? 0.4f : 1f, cc.transform.position.y, 2);
		}
	}

	/// <summary>
	/// The SortedSet keeps each distinct height once, so 120 frames of sideways input must visit
	/// only -1, 0 and 1. Half a second after the axis is cleared, the height must be 0.
	/// </summary>
	[Fact]
	public void HeadbobberBobsInWholeStepsWhileMoving() {
		Headbobber bob = Add<Headbobber>("Camera");
		bob.bobbingSpeed = 6;
		bob.bobbingAmount = 2;
		SortedSet<float> heights = new SortedSet<float>();
		Input.SetAxis("Horizontal", 1);
		for (int i = 0; i < 120; i++) {
			Engine.Step();
			heights.Add(bob.transform.localPosition.y);
		}
		Assert.Equal(new float[] { -1, 0, 1 }, heights);
		Input.SetAxis("Horizontal", 0);
		Engine.Run(0.5f);
		Assert.Equal(0f, bob.transform.localPosition.y);
	}

	/// <summary>
	/// A second touch at (50, 150), dragged along with the move touch, must leave the look
	/// untouched. Only the touch starting at (600, 400), dragged 60 right and 30 up, must turn both
	/// looks alike to yaw 30 and pitch 345, that is -15.
	/// </summary>
	[Fact]
	public void ATouchOutsideTheMoveZoneTurnsBothLooks() {
		MouseLookiPhone look1 = Add<MouseLookiPhone>("Look1"), look2 = Add<MouseLookiPhone>("Look2");
		iPhoneAnalogSticks sticks = Add<iPhoneAnalogSticks>("Sticks");
		sticks.look1 = look1;
		sticks.look2 = look2;
		Engine.Step();
		int move = Input.AddTouch(new Vector2(100, 100));
		Engine.Step();
		int inZone = Input.AddTouch(new Vector2(50, 150));
		Engine.Step();
		Input.MoveTouch(move, new Vector2(190, 130));
		Input.MoveTouch(inZone, new Vector2(80, 180));
		Engine.Step();
		Assert.Equal(Quaternion.identity, look1.transform.rotation);
		Input.EndTouch(inZone);
		int look = Input.AddTouch(new Vector2(600, 400));
		Engine.Step();
		Input.MoveTouch(look, new Vector2(660, 430));
		Engine.Run(0.5f);
		foreach (MouseLookiPhone l in new[] { look1, look2 }) {
			Assert.Equal(30f, l.transform.eulerAngles.y, 2);
			Assert.Equal(345f, l.transform.eulerAngles.x, 2);
		}
	}

	/// <summary>
	/// The player is moved to each height in turn and given 4 s to land. Hit points carry over, so
	/// 3 costs nothing, 12 takes 100 to 50, and the 30 case starts from 50. Afterwards the
	/// FPSAnimation must be destroyed, and a destroyed object converts to false.
	/// </summary>
	[Fact]
	public void ALongerFallHurtsHalfTheHitPointsThenKills() {
		FPSAnimation anim = FpsPlayer(3);
		FPSPlayer health = anim.GetComponent<FPSPlayer>();
		foreach (float height in new float[] { 3, 12, 30 }) {
			anim.transform.position = new Vector3(0, height + 1, 0);
			Engine.Run(4);
			// 30 m: the injuring and the fatal damage both land.
			Assert.Equal(height == 3 ? 100 : height == 12 ? 50 : -200, health.hitPoints);
		}
		Assert.False(anim);
	}

	/// <summary>
	/// Forward input is held throughout. With defaultIsWalk false the speed must be 10, or 5 with
	/// left shift; with it true the two values swap. After Crouch the speed must be 4 and the
	/// height 0.9.
	/// </summary>
	[Fact]
	public void ShiftInvertsWalkAndRunAndCrouchSlows() {
		FPSAnimation anim = FpsPlayer(0);
		CharacterController cc = anim.GetComponent<CharacterController>();
		Input.SetAxis("Vertical", 1);
		foreach (bool defaultIsWalk in new[] { false, true }) {
			anim.fpsMovement.defaultIsWalk = defaultIsWalk;
			Engine.Run(1);
			Assert.Equal(defaultIsWalk ? 5f : 10f, cc.velocity.z, 2);
			Input.SetKey("left shift", true);
			Engine.Run(1);
			Assert.Equal(defaultIsWalk ? 10f : 5f, cc.velocity.z, 2);
			Input.SetKey("left shift", false);
		}
		Press("Crouch");
		Engine.Run(1);
		Assert.Equal(4f, cc.velocity.z, 2);
		Assert.Equal(0.9f, cc.height);
	}
}
