/*
 * Drives weapon, damage and effect components through a stepped scene and checks what they do over
 * time. The static helpers build small rigs (racks, guns, targets, boxes) and feed input one frame
 * at a time. Each test then steps or runs the engine and reads the results back from components,
 * hit points, active flags and clone counts. Hold, Press and ClickScreenPoint each leave the input
 * released, so tests can chain them. Objects are found by name, so the counts rely on clones
 * keeping the "(Clone)" suffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WeaponTests : SceneTest {
	// Stands for whatever listens to the messages a gun or a switcher sends.
	public class Heard : MonoBehaviour {
		/// <summary>
		/// Messages are stored by name in arrival order, so the tests can count them without
		/// knowing when they came.
		/// </summary>
		public List<string> got = new List<string>();
		void Fire() { got.Add("Fire"); }
		void GunIsEmpty() { got.Add("GunIsEmpty"); }
		/// <summary>
		/// The reload time passed in is ignored; tests only count how many reloads were announced.
		/// </summary>
		void Reloading(float time) { got.Add("Reloading"); }
		public int Count(string message) { return got.FindAll(m => m == message).Count; }
	}

	/// <summary>
	/// Builds a named object with a BoxCollider at a world position, so shots and casts have
	/// something to hit.
	/// </summary>
	static GameObject Box(string name, Vector3 at, Vector3 size) {
		GameObject g = new GameObject(name, typeof(BoxCollider));
		g.transform.position = at;
		g.transform.localScale = size;
		return g;
	}
	/// <summary>
	/// The child is placed at its parent's origin, so a gun sits exactly where its rack was placed.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] components) {
		GameObject g = new GameObject(name, components);
		g.transform.parent = parent.transform;
		g.transform.localPosition = Vector3.zero;
		return g;
	}
	/// <summary>
	/// Counts objects by exact name across the scene's Transforms, for example "Shell(Clone)", to
	/// find out how many instances were spawned.
	/// </summary>
	static int Count(string name) { return Array.FindAll(Object.FindObjectsOfType(typeof(Transform)), t => t.name == name).Length; }
	static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 0.01f, "want " + want + ", got " + got); }
	/// <summary>
	/// The button is held for the given number of frames, then released with one more step so the
	/// release frame is processed. With zero frames it only releases a button set earlier, as the
	/// burst test does.
	/// </summary>
	static void Hold(string button, int frames) {
		Input.SetButton(button, true);
		for (int i = 0; i < frames; i++) Engine.Step();
		Input.SetButton(button, false);
		Engine.Step();
	}
	/// <summary>
	/// All keys go down together for one frame, then come up without a step, so the release is seen
	/// on the caller's next step.
	/// </summary>
	static void Press(params string[] keys) {
		foreach (string k in keys) Input.SetKey(k, true);
		Engine.Step();
		foreach (string k in keys) Input.SetKey(k, false);
	}
	// A left click at a screen point (y from the bottom, as Input.mousePosition), released before the next frame.
	static void ClickScreenPoint(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
	}
	// A MachineGun at x aiming along +z, in a PlayerWeapons rack: Fire1 fires it.
	static MachineGun Gun(bool player, float x) {
		// The PlayerWeapons rack sets the gun's place; the gun reacts to Fire1 through this rack.
		GameObject rack = new GameObject("Weapons", typeof(PlayerWeapons));
		rack.transform.position = new Vector3(x, 0, 0);
		MachineGun gun = Child(rack, "Gun", typeof(MachineGun)).GetComponent<MachineGun>();
		gun.isPlayer = player;
		gun.machinegun = true;
		gun.fireRate = 0.1f;
		// Four rounds plus one spare clip gives eight shots in all before the gun stays empty.
		gun.bulletsPerClip = 4;
		gun.clips = 1;
		gun.hitTexture = Add<GUITexture>("HitMarker");
		return gun;
	}
	// What the gun at x shoots: a box 5 m ahead with 100 hit points.
	static CharacterDamageSimple Target(string tag, float x) {
		// The target is 5 m ahead of a gun at the same x, so each gun hits only the target that
		// shares its x.
		GameObject g = Box("Target", new Vector3(x, 0, 5), Vector3.one);
		g.tag = tag;
		return g.AddComponent<CharacterDamageSimple>();
	}
	// Player > Camera (FPSCamera, main) > Weapons (PlayerWeapons) > Gun, shooting rigidbody "Shell"s; Heard on Player.
	static UniversalGun Rifle(int bullets) {
		// Heard sits on the root Player, so messages that reach the Player object are counted
		// there.
		GameObject cam = Child(new GameObject("Player", typeof(Heard)), "Camera", typeof(Camera), typeof(FPSCamera));
		cam.tag = "MainCamera";
		UniversalGun gun = Child(Child(cam, "Weapons", typeof(PlayerWeapons)), "Gun", typeof(AudioSource), typeof(UniversalGun)).GetComponent<UniversalGun>();
		gun.bullet = new[] { Prefab("Shell", typeof(Rigidbody), typeof(BoxCollider)) };
		// Shells fly without gravity, so their speed stays at the launch speed the test checks
		// later.
		gun.bullet[0].rigidbody.useGravity = false;
		// bulletsLeft and bulletsPerClip are set together, so the rifle starts with a full clip of
		// the given size.
		gun.bulletsLeft = gun.bulletsPerClip = bullets;
		gun.clips = 1;
		gun.recoil = Vector2.zero;
		return gun;
	}

	[Fact]
	public void MachineGunShootsTheEnemyAndReloadsWhileClipsRemain() {
		MachineGun gun = Gun(true, 0);
		// The AudioSource lets the test check that the shot sound's loop flag is off after firing.
		gun.gameObject.AddComponent<AudioSource>();
		CharacterDamageSimple enemy = Target("Enemy", 0);
		enemy.gameObject.AddComponent<Rigidbody>().useGravity = false;
		Hold("Fire1", 30);
		// The expected drop from 100 to 80 comes from the four rounds of the first clip.
		Assert.Equal(80f, enemy.hitPoints);
		Assert.Equal(0, gun.GetBulletsLeft());
		Assert.True(enemy.rigidbody.velocity.z > 0);
		Engine.Run(0.5f);
		Assert.False(gun.audio.loop);	// no muzzle flash: the shot sound still stops
		// After 0.5 s the spare clip has refilled the gun to 4 and no clips remain. The second
		// hold can then only use those four rounds, taking the enemy down to 60.
		Assert.Equal(4, gun.GetBulletsLeft());
		Assert.Equal(0, gun.clips);
		Hold("Fire1", 60);
		Engine.Run(1f);
		Assert.Equal(60f, enemy.hitPoints);
		Assert.Equal(0, gun.GetBulletsLeft());
	}

	[Fact]
	public void MachineGunCatchesUpOnShotsWithinAHoldButNotOnIdleTime() {
		MachineGun gun = Gun(true, 0);
		gun.fireRate = 0.01f;
		gun.bulletsPerClip = 1000;
		Hold("Fire1", 30);
		// At fireRate 0.01, thirty held frames are expected to fire 60 shots, two per frame, so
		// the gun catches up on shots that fall due within a single frame.
		Assert.Equal(60, 1000 - gun.GetBulletsLeft());
		Engine.Run(1f);
		int left = gun.GetBulletsLeft();
		// After a second idle, a one-frame hold still fires only two shots, so idle time does not
		// pile up shots.
		Hold("Fire1", 1);
		Assert.Equal(2, left - gun.GetBulletsLeft());
	}

	[Fact]
	public void PlayerGunsHurtOnlyEnemiesOtherGunsAllButEnemiesAndEveryShotgunPelletHurts() {
		// All four guns fire on the same Fire1 hold, and each one faces only the target at its own
		// x.
		Gun(true, 0);
		Gun(false, 10);
		Gun(false, 20);
		MachineGun shotgun = Gun(true, 40);
		shotgun.shotgun = true;
		shotgun.machinegun = false;
		CharacterDamageSimple[] targets = { Target("Player", 0), Target("Enemy", 10), Target("Player", 20), Target("Enemy", 40) };
		// The shotgun's target is widened to 10 by 10, so pellets that spread still land on it.
		targets[3].transform.localScale = new Vector3(10, 10, 1);
		Hold("Fire1", 1);
		// The player gun leaves the "Player" target untouched. The enemy gun leaves the "Enemy"
		// target untouched but takes 5 from the "Player" one. The shotgun's pellets together take
		// 35 while using a single round, since 3 are left of 4.
		Assert.Equal(new[] { 100f, 100f, 95f, 65f }, Array.ConvertAll(targets, t => t.hitPoints));
		Assert.Equal(3, shotgun.GetBulletsLeft());
	}

	[Fact]
	public void UniversalGunFiresOncePerHoldInSingleThriceInBurstAndOnInAutoWithRecoilAndSpread() {
		UniversalGun gun = Rifle(30);
		gun.burstMode = BurstMode.Single;
		gun.inaccuracyIncreaseOverTime = 0.1f;
		// One step before the press lets the gun settle before the first shot is counted.
		Engine.Step();
		Input.SetButton("Fire1", true);
		Engine.Step();
		// The first pressed frame must already move the camera's inertialY below -0.5, even though
		// recoil is zero.
		Assert.True(gun.transform.root.GetComponentInChildren<FPSCamera>().inertialY < -0.5f);
		// Fire1 has been held since the press above, so this is one long hold and single mode
		// fires only once in total, leaving 29 of 30.
		Hold("Fire1", 30);
		Assert.Equal(29, gun.bulletsLeft);
		Assert.Equal(gun.baseInaccuracy, gun.inaccuracy);
		// Each BurstMode press moves the mode on: this one to burst, where a hold fires three
		// rounds (29 to 26), and the next one to automatic.
		Hold("BurstMode", 1);
		Hold("Fire1", 30);
		Assert.Equal(26, gun.bulletsLeft);
		Hold("BurstMode", 1);
		Input.SetButton("Fire1", true);
		Engine.Run(0.5f);
		// Inaccuracy grows with inaccuracyIncreaseOverTime while firing, and after 0.5 s of
		// automatic fire it must have reached maximumInaccuracy.
		Assert.Equal(gun.maximumInaccuracy, gun.inaccuracy);
		Hold("Fire1", 0);
		// Within 0.2 s of release, inaccuracy must be back at its base value.
		Engine.Run(0.2f);
		Assert.Equal(gun.baseInaccuracy, gun.inaccuracy);
		Assert.InRange(gun.bulletsLeft, 20, 22);
		// Every round spent must exist as a Shell clone, and each one must move at 20.
		Assert.Equal(30 - gun.bulletsLeft, Count("Shell(Clone)"));
		foreach (Rigidbody shell in Object.FindObjectsOfType(typeof(Rigidbody))) Assert.Equal(20f, shell.velocity.magnitude, 3);
		Assert.True(gun.transform.root.GetComponent<Heard>().Count("GunIsEmpty") > 0);
	}

	[Fact]
	public void UniversalGunReloadsOnlyFromClipsAndSaysWhenItIsEmpty() {
		UniversalGun gun = Rifle(3);
		gun.reloadTime = 1;
		Heard heard = gun.transform.root.GetComponent<Heard>();
		Input.SetButton("Fire1", true);
		Engine.Run(0.6f);
		Assert.Equal(0, gun.bulletsLeft);
		// Running 0.6 s with the trigger down empties the 3-round clip and starts exactly one
		// reload.
		Assert.Equal(1, heard.Count("Reloading"));
		Input.SetButton("Fire1", false);
		// With reloadTime 1, a full second refills the clip from the only spare clip. No
		// GunIsEmpty is sent while a reload is still possible.
		Engine.Run(1f);
		Assert.Equal(3, gun.bulletsLeft);
		Assert.Equal(0, gun.clips);
		Assert.Equal(0, heard.Count("GunIsEmpty"));
		// With no clips left, a long hold empties the gun again without a second reload, and the
		// gun reports that it is empty. Six shells in total match the two clips.
		Hold("Fire1", 120);
		Assert.Equal(0, gun.bulletsLeft);
		Assert.Equal(1, heard.Count("Reloading"));
		Assert.True(heard.Count("GunIsEmpty") > 0);
		Assert.Equal(6, Count("Shell(Clone)"));
	}

	[Fact]
	public void LaunchedRocketsAndBulletsExplodeOnImpactOrTimeOut() {
		Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
		GameObject rocket = Prefab("Rocket", typeof(Rocket), typeof(BoxCollider));
		rocket.GetComponent<Rocket>().explosion = Prefab("Boom");
		RocketLauncher[] launchers = new RocketLauncher[2];
		for (int i = 0; i < 2; i++) {
			GameObject rack = new GameObject("Weapons", typeof(PlayerWeapons));
			// The launcher at x 100 is beyond the 20 m floor, so its rockets have nothing below
			// them to hit.
			rack.transform.position = new Vector3(i * 100, 1, 0); // the second stands over nothing
			launchers[i] = Child(rack, "Launcher", typeof(RocketLauncher)).GetComponent<RocketLauncher>();
			launchers[i].projectile = rocket;
			launchers[i].ammoCount = 5;
		}
		shoot gun = Add<shoot>("Shooter");
		gun.transform.position = new Vector3(5, 1, 0);
		gun.projectile = Prefab("Bullet", typeof(Bullet), typeof(BoxCollider)).transform;
		gun.projectile.GetComponent<Bullet>().bulletHitExplo = Prefab("Spark");
		// The 72-frame hold and 0.5 s wait are expected to fire three rockets from each launcher.
		// Only launcher 0's three explode on the floor, at y 0, while launcher 1's three are still
		// in flight.
		Hold("Fire1", 72);
		Engine.Run(0.5f);
		Assert.Equal(2, launchers[0].ammoCount);
		Assert.Equal(3, Count("Boom(Clone)"));
		Assert.Equal(0f, GameObject.Find("Boom(Clone)").transform.position.y, 3);
		Assert.Equal(1, Count("Spark(Clone)"));
		// The single Spark shows the shooter's bullet hit something ahead of it along +z.
		Assert.True(GameObject.Find("Spark(Clone)").transform.position.z > 0.1f);
		Assert.Equal(3, Count("Rocket(Clone)"));
		// A longer hold spends all ammo. After 3 s no rocket remains, including those over
		// nothing, yet only five explosions exist, one per rocket that hit the floor.
		Hold("Fire1", 120);
		Engine.Run(3f);
		Assert.Equal(0, launchers[0].ammoCount);
		Assert.Equal(0, Count("Rocket(Clone)"));
		Assert.Equal(5, Count("Boom(Clone)"));
	}

	/// <summary>
	/// Each weapon child carries Heard, so the Fire messages a switcher sends to a child can be
	/// counted.
	/// </summary>
	static GameObject Rack(Type switcher, int weapons) {
		GameObject rack = new GameObject("Rack", switcher);
		for (int i = 0; i < weapons; i++) Child(rack, "Weapon" + i, typeof(Heard));
		return rack;
	}
	/// <summary>
	/// Inactive children are included, so the array always has one entry per weapon, in child
	/// order.
	/// </summary>
	static int[] Fires(GameObject rack) { return Array.ConvertAll(rack.GetComponentsInChildren<Heard>(true), h => h.Count("Fire")); }

	[Fact]
	public void SwitchersSelectAChildWeaponByKeyAndSendItFire() {
		GameObject pc = Rack(typeof(PlayerWeapons), 2), keys = Rack(typeof(PlayerWeaponsP), 2), mobile = Rack(typeof(PlayerWeaponsMobile), 1);
		Joystick1 button = Add<Joystick1>("ShootButton");
		button.guiTexture.pixelInset = new Rect(0, 0, 100, 100);
		mobile.GetComponent<PlayerWeaponsMobile>().shootButton = button;
		// One step before the keys lets the switchers run their first frame.
		Engine.Step();
		// "e" and "2" are pressed together; the test expects both key-driven switchers to move to
		// the second weapon and turn off the first.
		Press("e", "2");
		Assert.False(pc.transform.GetChild(0).gameObject.active);
		Hold("Fire1", 3);
		// Each held frame sends Fire once to the selected weapon only. The mobile rack fires
		// nothing, because nothing touches its shoot button.
		Assert.Equal(new[] { 0, 3 }, Fires(pc));
		Assert.Equal(new[] { 0, 3 }, Fires(keys));
		Assert.Equal(new[] { 0 }, Fires(mobile));
		Press("q", "1");
		Hold("Fire1", 1);
		Assert.Equal(new[] { 1, 3 }, Fires(pc));
		Assert.Equal(new[] { 1, 3 }, Fires(keys));
		// The touch at 50,50 falls inside the button's 100 by 100 pixelInset. Holding it for about
		// 0.05 s then releasing is expected to give 3 or 4 fires.
		int finger = Input.AddTouch(new Vector2(50, 50));
		Engine.Run(0.05f);
		Input.EndTouch(finger);
		Engine.Run(0.1f);
		Assert.InRange(Fires(mobile)[0], 3, 4);
	}

	[Fact]
	public void LookingAtAWeaponShowsItsButtonAndATapEquipsIt() {
		GameObject eye = Child(new GameObject("Player"), "Eye", typeof(WeaponPickUp));
		// Facing 180 degrees, the eye looks away from the weapon lying at z 1.5, so at first no
		// button should show.
		eye.transform.rotation = Quaternion.Euler(0, 180, 0);
		WeaponPickUp pick = eye.GetComponent<WeaponPickUp>();
		GameObject[] guns = new GameObject[6];
		Joystick1[] buttons = new Joystick1[6];
		for (int i = 0; i < 6; i++) {
			guns[i] = new GameObject("Gun" + i);
			guns[i].active = false;
			buttons[i] = Add<Joystick1>("Button" + i);
			buttons[i].guiTexture.pixelInset = new Rect(0, 0, 100, 100);
		}
		pick.Glock = guns[0]; pick.M16A4 = guns[1]; pick.Scorpion = guns[2]; pick.MP5 = guns[3]; pick.Remington = guns[4]; pick.Ak47 = guns[5];
		pick.glockGui = buttons[0]; pick.m16a4Gui = buttons[1]; pick.scorpionGui = buttons[2];
		pick.mp5Gui = buttons[3]; pick.remingtonGui = buttons[4]; pick.AK47Gui = buttons[5];
		// Weapons only needs to exist, so a bare object is enough here.
		pick.Weapons = new GameObject("Weapons");
		// Only layer 8 is cast against, and the lying weapon is put on that layer so the look ray
		// can find it.
		pick.layerMaskWeapon = 1 << 8;
		GameObject lying = Box("Scorpion", new Vector3(0, 0, 1.5f), Vector3.one);
		lying.layer = 8;
		lying.AddComponent<WeaponIndex>().setWeapon = 2;
		Engine.Step();
		// Before anything is looked at, the M16A4 slot (index 1) is the weapon in hand.
		Assert.True(guns[1].active);
		Assert.DoesNotContain(buttons, b => b.gameObject.active);
		// Facing forward, the eye sees the lying weapon, whose setWeapon of 2 picks the Scorpion
		// slot and its button.
		eye.transform.rotation = Quaternion.identity;
		Engine.Step();
		bool[] scorpionOnly = { false, false, true, false, false, false };
		Assert.Equal(scorpionOnly, Array.ConvertAll(buttons, b => b.gameObject.active));
		// A touch inside the shown button equips the Scorpion, and it becomes the only active gun.
		Input.AddTouch(new Vector2(50, 50));
		Engine.Step();
		Assert.Equal(scorpionOnly, Array.ConvertAll(guns, g => g.active));
		eye.transform.rotation = Quaternion.Euler(0, 180, 0);
		Engine.Run(0.05f);
		Assert.DoesNotContain(buttons, b => b.gameObject.active);
	}

	[Fact]
	public void IronSightButtonZoomsUntilZoomOutWhileTheCrosshairTurnsRedOverAnEnemy() {
		// isZoomed is static and keeps its value between tests, so it is cleared before building
		// the sight.
		ZoomIntoIronSight.isZoomed = false;
		GameObject sight = Child(new GameObject("Player"), "Sight", typeof(ZoomIntoIronSight), typeof(ChangeGuiColor));
		ZoomIntoIronSight zoom = sight.GetComponent<ZoomIntoIronSight>();
		ChangeGuiColor tint = sight.GetComponent<ChangeGuiColor>();
		zoom.start = new GameObject("HipView");
		zoom.end = new GameObject("SightView");
		zoom.AimHud = Add<GUITexture>("Crosshair");
		tint.hud = Add<GUITexture>("Hud");
		// Both scripts use the same enemy layer (9) and colour, so both should turn red over the
		// enemy box.
		zoom.layerMaskEnemy = tint.layerMaskEnemy = 1 << 9;
		zoom.onEnemyColor = tint.onEnemyColor = Color.red;
		GameObject enemy = Box("Enemy", new Vector3(0, 0, 10), Vector3.one);
		enemy.layer = 9;
		// LookAt turns the gun toward its target, so gun.transform.forward shows whether tracking
		// is going on.
		LookAt gun = Add<LookAt>("Gun");
		gun.target = enemy.transform;
		Engine.Run(0.6f);
		Assert.Equal(Color.red, zoom.AimHud.color);
		Assert.Equal(Color.red, tint.hud.color);
		Assert.False(zoom.end.active);
		// The click lands 5 px inside the zoom button near the bottom-right (90% across, 20% up).
		// Zooming swaps the hip view for the sight view and hides the crosshair.
		ClickScreenPoint(Screen.width * 0.9f + 5, Screen.height * 0.2f - 5);
		Assert.False(zoom.start.active);
		Assert.True(zoom.end.active);
		Assert.False(zoom.AimHud.gameObject.active);
		// The enemy moves to the gun's right. While zoomed the gun is expected to keep facing
		// forward, and the hud to show notAimColor.
		enemy.transform.position = new Vector3(10, 0, 0);
		Engine.Run(0.4f);
		Near(Vector3.forward, gun.transform.forward);
		Assert.Equal(tint.notAimColor, tint.hud.color);
		// After the ZoomOut message the views and crosshair come back, and the gun turns to the
		// enemy on its right.
		sight.SendMessage("ZoomOut");
		Engine.Step();
		Assert.True(zoom.start.active);
		Assert.False(zoom.end.active);
		Assert.True(zoom.AimHud.gameObject.active);
		Near(Vector3.right, gun.transform.forward);
	}

	[Fact]
	public void PlayerShotByAnEnemyGunHurtsHealsAndDiesIntoItsDeadReplacement() {
		MachineGun gun = Gun(false, 0);
		// Damage 30 on 100 maximum hit points gives the 70 hit points, 0.3 overlay alpha and 0.5
		// pain volume checked below.
		gun.damage = 30;
		GameObject body = new GameObject("Player", typeof(CharacterController), typeof(FPSPlayer));
		body.transform.position = new Vector3(0, 0, 5);
		GameObject head = Child(body, "Head");
		head.transform.position = new Vector3(0, 1, 5);
		// The head is turned 90 degrees, so its forward is +x; the replacement's head must copy
		// that pose.
		head.transform.rotation = Quaternion.Euler(0, 90, 0);
		FPSPlayer player = body.GetComponent<FPSPlayer>();
		player.maximumHitPoints = 100;
		player.healthGUI = Add<GUITexture>("RedOverlay");
		player.heartBeat = new AudioClip { length = 1 };
		player.painLittle = player.painBig = new AudioClip { length = 0.5f };
		player.weapons = new GameObject("MyWeapons");
		player.cameras = new GameObject("MyCamera");
		player.deadReplacement = Prefab("Dead").transform;
		Child(player.deadReplacement.gameObject, "Head");
		Hold("Fire1", 1);
		Engine.Step();
		Assert.Equal(70f, player.hitPoints);
		Assert.Equal(0.3f, player.healthGUI.color.a, 3);
		Assert.Equal(0.5f, body.audio.volume, 3);
		Assert.True(body.audio.isPlaying);
		Engine.Run(0.6f);
		// Health comes back over time, from 70 to 84 after 0.6 s.
		Assert.Equal(84f, player.hitPoints, 3);
		gun.damage = 100;
		// A 100-damage hit kills the player. The body, weapons and camera objects go, and the Dead
		// clone takes the body's position and the head's position and facing.
		Hold("Fire1", 1);
		Assert.False(body);
		Assert.False(player.weapons);
		Assert.False(player.cameras);
		Transform dead = GameObject.Find("Dead(Clone)").transform;
		Near(new Vector3(0, 0, 5), dead.position);
		Near(new Vector3(0, 1, 5), dead.Find("Head").position);
		Near(Vector3.right, dead.Find("Head").forward);
	}

	[Fact]
	public void HitPointsOfExactlyZeroKillOnlyTheSimpleCharacter() {
		FPSPlayer fps = new GameObject("Player", typeof(CharacterController), typeof(FPSPlayer)).GetComponent<FPSPlayer>();
		fps.maximumHitPoints = 100;
		// addEachSecond is 0, so the player does not heal between the two rounds of damage.
		fps.addEachSecond = 0;
		fps.healthGUI = Add<GUITexture>("RedOverlay");
		FPSPlayerP fpsP = new GameObject("PlayerP", typeof(CharacterController), typeof(FPSPlayerP)).GetComponent<FPSPlayerP>();
		MachineGun gun = Child(fpsP.gameObject, "Gun", typeof(MachineGun)).GetComponent<MachineGun>();
		CharacterDamageSimple simple = Add<CharacterDamageSimple>("Soldier");
		Engine.Step();
		// Exactly 100 damage brings all three to zero hit points. Only CharacterDamageSimple dies
		// at zero; the two player scripts need to go below it.
		foreach (Component c in new Component[] { fps, fpsP, simple }) c.SendMessage("ApplyDamage", 100f);
		Engine.Step();
		Assert.True(fps);
		Assert.True(fpsP.enabled);
		Assert.False(simple);
		// fpsP gets 1 damage twice, yet its hit points end at -1, so damage after death is
		// ignored.
		foreach (Component c in new Component[] { fps, fpsP, fpsP }) c.SendMessage("ApplyDamage", 1f);
		Engine.Step();
		Assert.False(fps);
		Assert.False(fpsP.enabled);
		// When FPSPlayerP dies it disables itself and the gun beneath it.
		Assert.False(gun.enabled);
		Assert.Equal(-1f, fpsP.hitPoints);
	}

	[Fact]
	public void ShotCharacterDiesIntoAPosedCorpseAndBulletsFlyingByPlayASound() {
		// At 50 damage a hit, two hits kill the 100-point target within the 8-frame hold.
		Gun(true, 0).damage = 50;
		CharacterDamageSimple enemy = Target("Enemy", 0);
		GameObject arm = Child(enemy.gameObject, "Arm");
		arm.transform.position = new Vector3(0.5f, 1, 5);
		enemy.deadReplacement = Prefab("Corpse").transform;
		// The corpse prefab has an Arm child of the same name, so the live arm's pose can be
		// copied onto it.
		Child(enemy.deadReplacement.gameObject, "Arm");
		enemy.dieSound = new AudioClip { length = 1 };
		// This second gun fires through the FlyBy box at x 10 on the same Fire1 hold.
		Gun(false, 10);
		GameObject zone = Box("FlyBy", new Vector3(10, 0, 5), Vector3.one);
		zone.AddComponent<AudioSource>();
		BulletFlyBySound flyBy = zone.AddComponent<BulletFlyBySound>();
		flyBy.sounds = new[] { new AudioClip { length = 1 } };
		Hold("Fire1", 8);
		Assert.False(enemy);
		Transform corpse = GameObject.Find("Corpse(Clone)").transform;
		Near(new Vector3(0, 0, 5), corpse.position);
		Near(new Vector3(0.5f, 1, 5), corpse.Find("Arm").position);
		// The single "One shot audio" object is the death sound played once at the dying
		// character.
		Assert.Equal(1, Count("One shot audio"));
		Assert.True(zone.audio.isPlaying);
		Assert.Same(flyBy.sounds[0], zone.audio.clip);
	}

	[Fact]
	public void DestroyitDamagesByDistancePushesBodiesEmitsAndGoes() {
		Destroyit blast = new GameObject("Explosion", typeof(ParticleEmitter), typeof(Destroyit)).GetComponent<Destroyit>();
		blast.explosionRadius = 5;
		blast.particleEmitter.emit = false;
		// far sits 5 m away at the edge of the radius, outside at about 11 m, and near at the
		// origin with a limb collider 2.5 m away.
		CharacterDamageSimple far = Target("Untagged", 0), outside = Target("Untagged", 10);
		CharacterDamageSimple near = Add<CharacterDamageSimple>("Soldier");
		Child(near.gameObject, "Limb", typeof(BoxCollider)).transform.position = new Vector3(0, 0, -2.5f);
		GameObject crate = Box("Crate", new Vector3(2, 0, 0), Vector3.one);
		crate.AddComponent<Rigidbody>().useGravity = false;
		Engine.Run(0.3f);
		// The damage is expected to fall with distance: 1 at the edge, 6 for the near soldier, and
		// none beyond the radius.
		Assert.Equal(99f, far.hitPoints, 3);
		Assert.Equal(94f, near.hitPoints, 3);
		Assert.Equal(100f, outside.hitPoints);
		Assert.True(crate.rigidbody.velocity.x > 0);
		Assert.True(blast.particleEmitter.particleCount > 0);
		// Emission must have stopped by 0.7 s and the object must be gone by 1.7 s.
		Engine.Run(0.4f);
		Assert.False(blast.particleEmitter.emit);
		Engine.Run(1f);
		Assert.False(blast);
	}

	[Fact]
	public void GlassCracksOnTheFirstHitSmashesOnTheSecondAndItsPiecesBreak() {
		Gun(false, 0);
		GameObject window = Box("Window", new Vector3(0, 0, 5), new Vector3(4, 4, 0.1f));
		GlassCtrlSC glass = window.AddComponent<GlassCtrlSC>();
		glass.glassPane = Child(window, "Pane");
		glass.glassCrack = Child(window, "Crack", typeof(AudioSource));
		GameObject shatter = Child(window, "Shatter", typeof(AudioSource), typeof(ParticleEmitter), typeof(GlassCrackSC));
		// One clip object serves both the crack and the shatter sound, so both can play.
		glass.glassCrack.audio.clip = shatter.audio.clip = new AudioClip { length = 1 };
		glass.glassPieces = Prefab("Pieces", typeof(GlassPiecesSC2));
		GameObject piece = Child(glass.glassPieces, "Piece", typeof(Rigidbody), typeof(BoxCollider), typeof(GlassPieceSC));
		GameObject small = Child(glass.glassPieces, "Small", typeof(Rigidbody), typeof(BoxCollider), typeof(GlassPieceSmallSC));
		piece.transform.position = new Vector3(2, 0, 0);
		piece.rigidbody.useGravity = small.rigidbody.useGravity = false;
		piece.GetComponent<GlassPieceSC>().glassBits = small.GetComponent<GlassPieceSmallSC>().glassBitsSmall = Prefab("Bits", typeof(ParticleEmitter)).particleEmitter;
		Engine.Step();
		// The crack starts inactive after the first step and shows only after a hit.
		Assert.False(glass.glassCrack.active);
		Hold("Fire1", 1);
		Assert.True(glass.glassCrack.active);
		Assert.True(glass.glassCrack.audio.isPlaying);
		Assert.False(shatter.particleEmitter.emit);
		Engine.Run(0.2f);
		// The second hit removes the pane and crack and starts the shatter. The pieces clone
		// leaves no root behind, and its children, such as Small, are unparented.
		Hold("Fire1", 1);
		Assert.False(glass.glassPane);
		Assert.False(glass.glassCrack);
		Assert.True(shatter.audio.isPlaying);
		Assert.True(shatter.particleEmitter.emit);
		Assert.Equal(0, Count("Pieces(Clone)"));
		Assert.Null(GameObject.Find("Small").transform.parent);
		Engine.Run(0.2f);
		// A third shot breaks the small piece into one Bits clone.
		Hold("Fire1", 1);
		Assert.Equal(0, Count("Small"));
		Assert.Equal(1, Count("Bits(Clone)"));
		// The rock moves along +z at x 2 toward the large piece placed at x 2, and their impact
		// must break it into a second Bits clone.
		GameObject rock = Box("Rock", new Vector3(2, 0, 2), Vector3.one);
		rock.AddComponent<Rigidbody>().useGravity = false;
		rock.rigidbody.velocity = new Vector3(0, 0, 10);
		Engine.Run(0.5f);
		Assert.Equal(0, Count("Piece"));
		Assert.Equal(2, Count("Bits(Clone)"));
		// Within 3 s more, the whole window object has removed itself.
		Engine.Run(3f);
		Assert.False(window);
	}

	[Fact]
	public void AClickSetsOffATurtleExplosionThatSplitsEmitsAndEndsWithItsParticles() {
		InitExp init = new GameObject("Camera", typeof(Camera), typeof(InitExp)).GetComponent<InitExp>();
		init.tag = "MainCamera";
		// With the camera at z -10, a click at screen centre must place the explosion on the view
		// axis at z -2.7.
		init.transform.position = new Vector3(0, 0, -10);
		GameObject prefab = Prefab("Explosion", typeof(ParticleEmitter), typeof(ExplosionManager));
		prefab.particleEmitter.emit = false;
		prefab.particleEmitter.minEnergy = 0.5f;
		init.expPrefab = prefab.transform;
		ClickScreenPoint(Screen.width / 2, Screen.height / 2);
		GameObject explosion = GameObject.Find("Explosion(Clone)");
		Near(new Vector3(0, 0, -2.7f), explosion.transform.position);
		Engine.Run(0.5f);
		// The explosion is expected to spawn 5 TurtleManagers by 0.5 s and 10 by 2.5 s, then,
		// after 5.4 s in all, to remove them and itself.
		Assert.Equal(5, Object.FindObjectsOfType(typeof(TurtleManager)).Length);
		Assert.True(explosion.particleEmitter.particleCount > 0);
		Engine.Run(2f);
		Assert.Equal(10, Object.FindObjectsOfType(typeof(TurtleManager)).Length);
		Engine.Run(2.9f);
		Assert.False(explosion);
		Assert.Empty(Object.FindObjectsOfType(typeof(TurtleManager)));
	}

	[Fact]
	public void AClickSplatsOnTheWallItHitsAndTheSplatDripsAroundIt() {
		splatterCast cast = new GameObject("Camera", typeof(Camera), typeof(splatterCast)).GetComponent<splatterCast>();
		// The wall is 1 thick and centred at z 10, so its front face is at z 9.5.
		Box("Wall", new Vector3(0, 0, 10), new Vector3(40, 40, 1));
		cast.splat = Prefab("Splat", typeof(splatterCore));
		cast.splat.GetComponent<splatterCore>().drip = Prefab("Drip");
		ClickScreenPoint(Screen.width / 2, Screen.height / 2);
		// A centre click must put the splat at z 7 in front of the wall. Each drip sits at z 9.4
		// with its up axis along -z, pointing out of the wall toward the camera.
		Near(new Vector3(0, 0, 7), GameObject.Find("Splat(Clone)").transform.position);
		Object[] drips = Array.FindAll(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "Drip(Clone)");
		Assert.NotEmpty(drips);
		foreach (Transform drip in drips) {
			Assert.Equal(9.4f, drip.position.z, 3);
			Near(new Vector3(0, 0, -1), drip.up);
		}
		// Within 3.1 s every splat and drip must be gone.
		Engine.Run(3.1f);
		Assert.Equal(0, Count("Splat(Clone)") + Count("Drip(Clone)"));
	}
}
