/*
 * Builds small scenes around the game's enemy and spawner scripts, advances the engine by set
 * amounts of time, and checks where things end up, which clips play, how many rounds a gun still
 * holds and how much health targets lost. Static helpers build the shared pieces: a player target,
 * a gun, named clips, box obstacles and a grounded AI. Each check reads the scene after Engine.Run
 * or Engine.Step, so the asserted counts depend on how long each run lasts.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest {
	// The enemies' target: a "Player"-tagged FPSPlayer on its CharacterController.
	static FPSPlayer Target(float x, float z) {
		GameObject p = new GameObject("Player", typeof(CharacterController), typeof(FPSPlayer));
		p.tag = "Player";
		p.transform.position = new Vector3(x, 0, z);
		FPSPlayer player = p.GetComponent<FPSPlayer>();
		player.healthGUI = Add<GUITexture>("Health");
		return player;
	}
	// An enemy's gun: a MachineGun (with its AudioSource) whose father is the enemy.
	static MachineGun Gun(GameObject holder, GameObject father) {
		holder.AddComponent<AudioSource>();
		MachineGun gun = holder.AddComponent<MachineGun>();
		gun.machinegun = true;
		gun.father = father;
		return gun;
	}
	/// <summary>
	/// Gives the holder an Animation with one clip per name, each one second long and stored under
	/// its own name, so the scripts can play them and IsPlaying can check them by that name.
	/// </summary>
	static Animation Clips(GameObject holder, params string[] names) {
		Animation a = holder.AddComponent<Animation>();
		foreach (string n in names) a.AddClip(new AnimationClip { name = n, length = 1 }, n);
		return a;
	}
	/// <summary>
	/// A static obstacle with a BoxCollider and no parent, so its localScale is also its world
	/// scale and stretches the box.
	/// </summary>
	static GameObject Box(string name, Vector3 at, Vector3 scale) {
		GameObject b = new GameObject(name, typeof(BoxCollider));
		b.transform.position = at;
		b.transform.localScale = scale;
		return b;
	}
	/// <summary>
	/// Angle in degrees, 0 to 180, between where from faces and the line to to's position; to's own
	/// facing plays no part. From the origin facing +z, a target at (4, 0, 16) gives about 14
	/// degrees.
	/// </summary>
	static float AngleTo(Transform from, Transform to) { return Vector3.Angle(from.forward, to.position - from.position); }

	[Fact]
	public void BasicAIRayWalksUpToThePlayerTurnsToItAndShoots() {
		FPSPlayer player = Target(4, 16);
		BasicAIRay ai = Add<BasicAIRay>("Enemy");
		Animation anim = Clips(ai.gameObject, "run", "shoot");
		MachineGun gun = Gun(ai.gameObject, ai.gameObject);
		// After half a second the enemy has covered more than 2 units toward the player, who is
		// about 16.5 units off. It is running and all 40 rounds are still in the gun.
		Engine.Run(0.5f);
		Assert.True(ai.transform.position.z > 2);
		Assert.True(anim.IsPlaying("run"));
		Assert.Equal(40, gun.GetBulletsLeft());
		// Two seconds in, it should have stopped in attack mode, turned to within a degree of the
		// player and landed hits. If it has not, the message shows the hit points.
		Engine.Run(1.5f);
		Assert.Equal("attack", ai.mode);
		Assert.False(ai.iswalking);
		Assert.True(anim.IsPlaying("shoot"));
		Assert.True(AngleTo(ai.transform, player.transform) < 1);
		Assert.True(player.hitPoints < 500, "hp " + player.hitPoints);
	}

	[Fact]
	public void BasicAIRayTurnsAtAWallThatHidesThePlayerAndShootsAnAllyInSight() {
		FPSPlayer player = Target(0, 8);
		// The wall is 6 wide and 1 deep at z = 3, straight between the origin and the player at z
		// = 8, so the player is hidden.
		Box("Wall", new Vector3(0, 0, 3), new Vector3(6, 3, 1));
		BasicAIRay ai = Add<BasicAIRay>("Enemy");
		Clips(ai.gameObject, "run", "shoot");
		MachineGun gun = Gun(ai.gameObject, ai.gameObject);
		Engine.Run(0.1f);
		// The enemy stays put and swings its yaw past 30 degrees instead of walking into the wall
		// or firing.
		Assert.Equal(Vector3.zero, ai.transform.position);
		Assert.True(ai.transform.eulerAngles.y > 30);
		Assert.Equal(40, gun.GetBulletsLeft());
		// An Ally-tagged target at (−6, 0, 0) is beside the wall rather than behind it. The enemy
		// must turn to it and hurt it, while the hidden player keeps all 500 hit points.
		GameObject ally = new GameObject("Ally", typeof(BoxCollider), typeof(CharacterDamageSimple));
		ally.tag = "Ally";
		ally.transform.position = new Vector3(-6, 0, 0);
		Engine.Run(0.5f);
		Assert.True(AngleTo(ai.transform, ally.transform) < 1);
		Assert.True(ally.GetComponent<CharacterDamageSimple>().hitPoints < 100);
		Assert.Equal(500, player.hitPoints);
	}

	[Fact]
	public void HidingEnemyCrouchesTurnsToItsTargetAndFiresOnlyWithinShootDistance() {
		// At (20, −20) the target is about 28.3 units away: the enemy crouches and roughly faces
		// it but keeps all 40 rounds.
		FPSPlayer player = Target(20, -20);
		hidingEnemy enemy = Add<hidingEnemy>("Enemy");
		enemy.target = player.transform;
		Animation anim = Clips(enemy.gameObject, "crouch-idle");
		GameObject hand = new GameObject("Gun");
		// The gun sits on a child of the enemy, while father names the enemy itself rather than
		// that child.
		hand.transform.parent = enemy.transform;
		MachineGun gun = Gun(hand, enemy.gameObject);
		Engine.Run(1.5f);
		Assert.True(anim.IsPlaying("crouch-idle"));
		Assert.True(AngleTo(enemy.transform, player.transform) < 30);
		Assert.Equal(40, gun.GetBulletsLeft());
		// Moved to (5, −5), about 7.1 units off, the target draws an exact aim with zero pitch,
		// and hits follow.
		player.transform.position = new Vector3(5, 0, -5);
		Engine.Run(1.5f);
		Assert.True(AngleTo(enemy.transform, player.transform) < 1);
		Assert.Equal(0f, enemy.transform.eulerAngles.x);
		Assert.True(player.hitPoints < 500);
	}

	[Fact]
	public void SentryGunTurnsToAPlayerInSightAndFiresOnlyWhenAimed() {
		FPSPlayer player = Target(2, 10);
		// The wall at z = 5 stands between the origin and the player at (2, 0, 10).
		GameObject wall = Box("Wall", new Vector3(1, 0, 5), new Vector3(4, 3, 1));
		SentryGun sentry = Add<SentryGun>("Sentry");
		// Facing −z, the sentry has its back to the player. Seen from the origin, AngleTo reads
		// about 169 degrees: 180 minus the 11.3 of atan(2/10).
		sentry.transform.rotation = Quaternion.Euler(0, 180, 0);
		MachineGun gun = Gun(sentry.gameObject, sentry.gameObject);
		Engine.Run(0.5f);
		// With the wall in the way it does not turn at all; the 3 is the number of decimal places
		// compared.
		Assert.Equal(180f, sentry.transform.eulerAngles.y, 3);
		Object.Destroy(wall);
		Engine.Run(0.5f);
		// Half a second after the wall goes, the sentry is partway round, between 150 and 10
		// degrees off, and has not fired because it is not yet aimed.
		float angle = AngleTo(sentry.transform, player.transform);
		Assert.InRange(angle, 10, 150);
		Assert.Equal(40, gun.GetBulletsLeft());
		// Two more seconds bring it within 10 degrees, and only then do rounds leave the clip and
		// the player lose health.
		Engine.Run(2f);
		Assert.True(AngleTo(sentry.transform, player.transform) < 10);
		Assert.True(gun.GetBulletsLeft() < 40);
		Assert.True(player.hitPoints < 500);
	}

	[Fact]
	public void SuicideBomberFlickersThenExplodesAndIsGone() {
		GameObject explosion = Prefab("Explosion");
		SuicideBomber bomber = Add<SuicideBomber>("Bomber");
		bomber.transform.position = new Vector3(3, 0, 4);
		bomber.explosion = explosion;
		Light[] lights = new Light[3];
		for (int i = 0; i < 3; i++) lights[i] = Add<Light>("Light" + i);
		bomber.bombLight1 = lights[0]; bomber.bombLight2 = lights[1]; bomber.bombLight3 = lights[2];
		// One step and then a tenth of a second in, the first and third lights are off and no
		// explosion exists yet.
		Engine.Step();
		Engine.Run(0.1f);
		Assert.False(lights[2].enabled);
		Assert.False(lights[0].enabled);
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		// After three more seconds an explosion clone stands at the bomber's spot. The check
		// bomber == null uses the Unity-style equality that reports a destroyed object as null.
		Engine.Run(3f);
		Assert.Equal(new Vector3(3, 0, 4), GameObject.Find("Explosion(Clone)").transform.position);
		Assert.True(bomber == null);
	}

	[Fact]
	public void ZombieTouchingThePlayerCostsFive() {
		FPSPlayer player = Target(0, 5);
		zombie z = Add<zombie>("Zombie");
		z.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		// A Crate with a CharacterController stands where the player will later touch the zombie,
		// so contact with a non-player is exercised too and must raise no error.
		Add<CharacterController>("Crate").transform.position = new Vector3(0, 0, 0.5f);
		Engine.Run(0.1f);
		// Only this move brings the player into the trigger. After 0.3 s the loss is exactly 5, so
		// the touch costs one hit, not one per frame.
		player.transform.position = new Vector3(0, 0, 0.5f);
		Engine.Run(0.3f);
		Assert.Equal(495, player.hitPoints);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnemySpawnSpawnsAtItsSpotsOnceWhenThePlayerEnters() {
		GameObject enemy = Prefab("Enemy");
		enemy.tag = "Enemy";
		EnemySpawn spawn = Add<EnemySpawn>("Spawn");
		spawn.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		spawn.spawnobject = enemy.transform;
		spawn.spawnspot = new Transform[3];
		// Three spots at (0, 0, 20), (10, 0, 20) and (20, 0, 20), stepping x by 10.
		for (int i = 0; i < 3; i++) (spawn.spawnspot[i] = new GameObject("Spot").transform).position = new Vector3(10 * i, 0, 20);
		CharacterController walker = Add<CharacterController>("Walker");
		walker.transform.position = new Vector3(0, 0, -5);
		// One step with the walker at z = −5 before it moves to the origin, so it enters the
		// trigger instead of starting inside it. As a plain CharacterController it must spawn
		// nothing.
		Engine.Step();
		walker.transform.position = Vector3.zero;
		Engine.Run(0.1f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		// A player placed straight onto the trigger spawns one enemy per spot. The check by index
		// relies on FindGameObjectsWithTag listing them in spawn order.
		Target(0, 0);
		Engine.Run(0.1f);
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(3, spawned.Length);
		for (int i = 0; i < 3; i++) Assert.Equal(spawn.spawnspot[i].position, spawned[i].transform.position);
		// Removing the player and bringing a new one in leaves the count at 3, because the spawn
		// fires once only.
		Object.Destroy(GameObject.FindWithTag("Player"));
		Engine.Run(0.1f);
		Target(0, 0);
		Engine.Run(0.1f);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	/// <summary>
	/// Destroys every child; the enumerator walks a copy of the child list, so the loop never sees
	/// the list change under it.
	/// </summary>
	static void Clear(Transform all) { foreach (Transform c in all) Object.Destroy(c.gameObject); }

	[Fact]
	public void SpawnerSimpleFillsAllEnemiesAndStartsTheNextWaveFromTheButtonOrTheCountdown() {
		SpawnerSimple s = Add<SpawnerSimple>("Spawner");
		s.glocker = Prefab("Glocker");
		s.shotguner = Prefab("Shotguner");
		s.potatoe = Prefab("Potatoe");
		s.spawnor = Prefab("Spawnor");
		s.WaveText = Add<GUIText>("WaveText");
		s.spawnPoints = new[] { new GameObject("Point").transform };
		s.spawnPoints[0].position = new Vector3(5, 0, 5);
		s.AllEnemies = new GameObject("AllEnemies").transform;
		s.Spawn = true;
		s.amountEnemies = 3;
		s.timeBetweenWaves = 3;
		// One second in, the first wave has filled AllEnemies with 4 children from amountEnemies =
		// 3, and the Glocker stands at the single spawn point.
		Engine.Run(1f);
		Assert.Equal(4, s.AllEnemies.childCount);
		Assert.Equal(new Vector3(5, 0, 5), GameObject.Find("Glocker(Clone)").transform.position);
		Assert.Equal("Wave = 1", s.WaveText.text);
		Clear(s.AllEnemies);
		// The extra tenth of a second lets the destroys take effect before the click.
		Engine.Run(0.1f);
		// A one-step press at screen point (50, 718) stands for the next-wave button. It starts
		// wave 2 without waiting for the countdown.
		Input.mousePosition = new Vector3(50, 718, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Run(1.5f);
		Assert.Equal(2, s.WaveCount);
		Assert.Equal(6, s.AllEnemies.childCount);
		Clear(s.AllEnemies);
		// With timeBetweenWaves = 3, the wave is still 2 at 1.9 s after the field is emptied. By
		// 4.4 s the countdown has run out and wave 3 has spawned, 5 strong and including a
		// Shotguner.
		Engine.Run(1.9f);
		Assert.Equal(2, s.WaveCount);
		Engine.Run(2.5f);
		Assert.Equal(3, s.WaveCount);
		Assert.Equal("Wave = 3", s.WaveText.text);
		Assert.Equal(5, s.AllEnemies.childCount);
		Assert.NotNull(GameObject.Find("Shotguner(Clone)"));
	}

	[Fact]
	public void WaveSpawnSpawnsItsKillWaveOfTenAtItsPointsAndShowsTheCount() {
		// enemyCounter is static, so it is reset here; otherwise a count left by another test
		// would carry over.
		WaveSpawn.enemyCounter = 0;
		GameObject soldier = Prefab("Soldier");
		soldier.tag = "enemy";
		WaveSpawn w = Add<WaveSpawn>("Waves");
		w.onetime = false;	// under five enemies, one more spawn of the wave, not one per physics step
		w.waves = new[] { new Wave { waveType = Wave.WaveType.Kill, spawnWait = 1, enemies = new[] { soldier } }, new Wave { waveType = Wave.WaveType.Kill, spawnWait = 1, enemies = new[] { soldier } } };
		w.spawnPoints = new[] { new GameObject("Point").transform };
		w.spawnPoints[0].position = new Vector3(0, 0, 9);
		// One Kill wave with spawnWait = 1: after 5.5 s five soldiers stand at the point and
		// spawning is still going.
		Engine.Run(5.5f);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("enemy").Length);
		Assert.True(w.isSpawning);
		// By 11.5 s the wave of 10 is complete, every soldier sits on the single point, and the
		// on-screen count reads 10 for wave 1.
		Engine.Run(6f);
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("enemy");
		Assert.Equal(10, spawned.Length);
		Assert.All(spawned, e => Assert.Equal(new Vector3(0, 0, 9), e.transform.position));
		Assert.False(w.isSpawning);
		Assert.Contains(GUI.drawn, d => d.text == "Enemies: 10\nWave: 1");
		// Once an outside script lowers the count to 5, the next wave comes after the countdown; after the last, none.
		WaveSpawn.enemyCounter = 5;
		// With the count forced down to 5, wave 2 starts within 1.5 s. Run with a condition
		// returns whether that condition came true within the 11 s.
		Engine.Run(1.5f);
		Assert.Equal(2, w.waveNumber);
		Assert.True(Engine.Run(11f, () => !w.isSpawning));
		// Ten more soldiers make 20. Raising the counter to 12 then starts nothing, since wave 2
		// was the last.
		Assert.Equal(20, GameObject.FindGameObjectsWithTag("enemy").Length);
		WaveSpawn.enemyCounter = 12;
		Engine.Run(1.5f);
		Assert.Equal(2, w.waveNumber);
		Assert.Empty(Engine.Errors);
	}

	// An AI with no locomotion package (its own stand/walk/run clips) on a CharacterMotor above the ground.
	static AIAnimation BuildAI(float y, bool armed = true) {
		// A 50 by 50 ground slab one unit thick, centred half a unit below the origin; the AI
		// starts y units up and falls onto it.
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(50, 1, 50));
		GameObject g = new GameObject("AI", typeof(CharacterMotor), typeof(AudioSource), typeof(CharacterDamageSimple));
		if (armed) g.AddComponent<AIWeapons>();
		g.transform.position = new Vector3(0, y, 0);
		Clips(g, "reload", "stand", "walk", "run", "jump");
		AIAnimation ai = g.AddComponent<AIAnimation>();
		ai.hasWeapon = armed;
		// With hasNoLocomotion set, the AI takes the stand, walk and run clips of its aiAnims
		// entry, whose names match the clips that Clips added.
		ai.aiNoLocomotion.hasNoLocomotion = true;
		ai.aiAnims = new[] { new AIAnims { noLocomotionStand = new AnimationClip { name = "stand" }, noLocomotionWalk = new AnimationClip { name = "walk" }, noLocomotionRun = new AnimationClip { name = "run" } } };
		ai.aiJumping.jumpingAnimation = new AnimationClip { name = "jump" };
		return ai;
	}

	[Fact]
	public void AIAnimationCrossFadesStandWalkRunBySpeedAndHurtsOnAHardLanding() {
		AIAnimation ai = BuildAI(6.5f);
		Animation a = ai.animation;
		// The 6.5-unit drop must cost exactly 50 hit points and end with the stand clip playing.
		Engine.Run(1.5f);
		Assert.Equal(50, ai.GetComponent<CharacterDamageSimple>().hitPoints);
		Assert.True(a.IsPlaying("stand"));
		foreach (float speed in new[] { 1f, 3f }) {
			// After half a second of moving forward, speed 1 must give walk alone and speed 3 run
			// alone.
			ai.SendMessage("SetSpeed", speed);
			ai.SendMessage("MoveTowards", Vector3.forward);
			Engine.Run(0.5f);
			Assert.True(a.IsPlaying(speed < 2 ? "walk" : "run"));
			Assert.False(a.IsPlaying(speed < 2 ? "run" : "walk"));
			Assert.False(a.IsPlaying("stand"));
		}
		ai.SendMessage("SetSpeed", 0f);
		Engine.Run(0.5f);
		Assert.True(a.IsPlaying("stand"));
		// Unarmed, with no AIWeapons, it takes the first entry's clips.
		Engine.Reset();
		a = BuildAI(1, false).animation;
		Engine.Run(0.5f);
		Assert.True(a.IsPlaying("stand"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AIAnimationSlowsInDeepWaterAndTakesTheLeftHandOffTheGunWhileItReloads() {
		AIAnimation ai = BuildAI(1);
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		UnderwaterEffects water = Add<UnderwaterEffects>("Water");
		water.waterLevel = 1.7f;
		GameObject head = new GameObject("Head", typeof(WaterInteractions));
		head.transform.parent = ai.transform;
		head.transform.localPosition = new Vector3(0, 0.8f, 0);
		ArmIK ik = ai.gameObject.AddComponent<ArmIK>();
		ik.arms[0].aimWeapon = new GameObject("Grip").transform;
		ai.aiLeftHand.alwaysSnapHandToWeapon = true;
		GameObject hand = new GameObject("Gun");
		hand.transform.parent = ai.transform;
		MachineGun gun = Gun(hand, ai.gameObject);
		// A one-round clip means the single Fire empties it and starts a reload.
		gun.bulletsPerClip = 1;
		Engine.Run(0.5f);
		// Before the reload the left hand is snapped to the weapon grip, giving adjustment 1.
		// During the reload it drops to 0, and after 2.1 s both the adjustment and the one round
		// are back.
		Assert.Equal(1, ik.arms[0].adjustment);
		ai.SendMessage("SetSpeed", 3f);
		// In the water, asking for speed 3 leaves a maxForwardSpeed of 1.8, compared to 3 decimal
		// places.
		Assert.Equal(1.8f, ai.GetComponent<CharacterMotor>().movement.maxForwardSpeed, 3);
		gun.SendMessage("Fire");
		Engine.Step();
		Assert.True(ai.animation.IsPlaying("reload"));
		Assert.Equal(0, ik.arms[0].adjustment);
		Engine.Run(2.1f);
		Assert.Equal(1, ik.arms[0].adjustment);
		Assert.Equal(1, gun.GetBulletsLeft());
	}
}
