/*
 * Covers the smaller scene scripts: cutscene camera switches, coin counting, pausing, full screen
 * and reload buttons, and the frame-rate meter. Slow motion, underwater swaps, fading textures and
 * text, screen-sized textures, aiming, camera followers, detaching and jitter are covered too. So
 * are animated props, walk and shoot clips, and trigger-enabled objects. Wire fills every empty
 * public object field with a fresh object, so a script can run without a hand-built scene. On
 * turns the enabled or active state of a list of objects into a string of 1s and 0s for comparison
 * at fixed times. At turns an absolute scene time into a run from the current time, and Timeline
 * combines the two for scripts that switch objects on a schedule.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : SceneTest {
	// Image effects on the camera, found by UnderwaterEffects by name.
	class BlurEffect : MonoBehaviour { }
	class GlowEffect : MonoBehaviour { }

	/// <summary>
	/// Behaviours and Renderers report enabled, and anything else is cast to GameObject and reports
	/// active, so any other kind of object fails the cast.
	/// </summary>
	static string On(params Object[] xs) { return string.Concat(xs.Select(x => (x is Behaviour b ? b.enabled : x is Renderer r ? r.enabled : ((GameObject)x).active) ? "1" : "0")); }
	/// <summary>
	/// Runs only the remaining time, so At(10.1f) followed by At(35.1f) runs 25 s more; a time
	/// already passed gives a span of zero or less.
	/// </summary>
	static void At(float time) { Engine.Run(time - Time.time); }
	/// <summary>
	/// Compares within 0.01 and puts both vectors in the failure message.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 0.01f, want + " != " + got); }
	static T Make<T>(string name, params System.Type[] others) where T : Component { return new GameObject(name, others).AddComponent<T>(); }
	// Links each empty object field to a new object, as the scene's inspector would.
	static T Wire<T>(T script) where T : Component {
		// Only public fields are listed, and fields already set are left alone. A GameObject field
		// gets the new object and a Transform field gets its transform, since every object comes
		// with one. Any other component type gets a new component of that type.
		foreach (var f in typeof(T).GetFields())
			if (f.GetValue(script) == null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))) {
				GameObject g = new GameObject(f.Name);
				f.SetValue(script, f.FieldType == typeof(GameObject) ? g : f.FieldType == typeof(Transform) ? g.transform : g.AddComponent(f.FieldType));
			}
		return script;
	}
	/// <summary>
	/// The flags come in the order shoot, walk, idle.
	/// </summary>
	static string Playing(Animation a) { return string.Concat(new[] { "shoot", "walk", "idle" }.Select(n => a.IsPlaying(n) ? "1" : "0")); }
	static Animation Anim<T>(params string[] clips) where T : Component {
		Animation a = Make<T>(typeof(T).Name, typeof(Animation)).animation;
		foreach (string c in clips) a.AddClip(new AnimationClip { length = 1 }, c);
		return a;
	}
	// Steps to each time (0: the first frame) and checks which of the objects are on then.
	static void Timeline(Object[] xs, params (float time, string on)[] steps) {
		foreach (var (t, on) in steps) {
			// A zero time takes a single frame instead of At, so the first check sees the state
			// after the first update.
			if (t == 0) Engine.Step(); else At(t);
			Assert.Equal(on, On(xs));
		}
	}
	static Transform MainCamera(params System.Type[] others) {
		// The camera sits at (5, 2, 0) turned 90 degrees to look along +x; the MiddleScreen,
		// AimOffscreen and follower tests rely on this pose.
		Transform cam = new GameObject("Camera", others.Append(typeof(Camera)).ToArray()) { tag = "MainCamera" }.transform;
		cam.position = new Vector3(5, 2, 0);
		cam.rotation = Quaternion.Euler(0, 90, 0);
		return cam;
	}

	/// <summary>
	/// Flags follow Cam, fpsCam, Coins, Congratulation, Congratulation1, and the coins are triggers
	/// at x 0 and 5 with the player 10 back. The GUI alpha must be 0 by 10.1 s and Cam off by 35.1
	/// s. The first coin must vanish and the text count down from the preset score of 2 to 1. The
	/// second starts a fade to about 0.3, then the congratulations come on and alpha returns to 0.
	/// </summary>
	[Fact]
	public void CoinCounterCountsCollectedCoinsThenFadesAndCongratulates() {
		CoinCounter counter = Wire(Make<CoinCounter>("Player", typeof(CharacterController), typeof(AudioSource)));
		counter.transform.position = new Vector3(0, 0, -10);
		counter.score = 2;
		Object[] ending = { counter.Cam, counter.fpsCam, counter.Coins, counter.Congratulation, counter.Congratulation1 };
		GameObject[] coins = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			coins[i] = new GameObject("Coin", typeof(BoxCollider)) { tag = "Coin" };
			coins[i].collider.isTrigger = true;
			coins[i].transform.position = new Vector3(5 * i, 0, 0);
		}
		Engine.Step();
		Assert.Equal("11100", On(ending));
		At(10.1f);
		Assert.Equal(0f, GUI.color.a);
		At(35.1f);
		Assert.Equal("01100", On(ending));
		counter.transform.position = coins[0].transform.position;
		Engine.Run(0.1f);
		Assert.False(coins[0]);
		Assert.Equal("Coins left   1", counter.Coins.text);
		counter.transform.position = coins[1].transform.position;
		Engine.Run(1.1f);
		Assert.InRange(GUI.color.a, 0.28f, 0.34f);
		Assert.Equal("10100", On(ending));
		Engine.Run(1f);
		Assert.Equal("10011", On(ending));
		Engine.Run(2f);
		Assert.Equal(0f, GUI.color.a);
	}

	[Fact]
	public void JpShowsTheHelicopterCamerasInTurnThenThePlayerCameraAndTexts() {
		jp intro = Wire(Add<jp>("jp"));
		// Each time after the first frame lies a tenth of a second from a change in the expected
		// pattern, so a switch that comes slightly early or late fails.
		Timeline(new Object[] { intro.helicopterCam1, intro.helicopterCam2, intro.helicopterCam5, intro.fpsCam, intro.PlayStart, intro.Coins },
			(0, "100000"), (21.9f, "100000"), (22.1f, "010000"), (30.1f, "000110"), (31.2f, "000101"));
	}

	[Fact]
	public void DFliesOverThenGivesTheFpsCameraAndJoystick() {
		d fly = Wire(Add<d>("d"));
		Timeline(new Object[] { fly.flyingCam, fly.fpsCam, fly.joystick }, (0, "100"), (49.9f, "100"), (50.1f, "011"));
	}

	/// <summary>
	/// Both objects must be off on the first frame and on after 10.1 s.
	/// </summary>
	[Fact]
	public void IgHidesTheJoystickAndGuiForTenSeconds() {
		ig hide = Wire(Add<ig>("ig"));
		Timeline(new Object[] { hide.joystick, hide.gui }, (0, "00"), (10.1f, "11"));
	}

	/// <summary>
	/// The cursor must be hidden on the first frame. Each P press, one frame down and one up,
	/// toggles pause. The first shows the cursor and sets both time scale and listener volume to 0;
	/// the second restores all three.
	/// </summary>
	[Fact]
	public void HideMouseHidesTheCursorAndPPausesTimeAndAudio() {
		Add<HideMouse>("Pause");
		Engine.Step();
		Assert.False(Screen.showCursor);
		foreach (bool paused in new[] { true, false }) {
			Input.SetKey(KeyCode.P, true);
			Engine.Step();
			Input.SetKey(KeyCode.P, false);
			Engine.Step();
			Assert.Equal(paused, Screen.showCursor);
			Assert.Equal(paused ? 0 : 1, Time.timeScale);
			Assert.Equal(paused ? 0 : 1, AudioListener.volume);
		}
	}

	/// <summary>
	/// Two clicks at (35, 35) must turn full screen on and then off again.
	/// </summary>
	[Fact]
	public void FullScreenButtonTogglesFullScreen() {
		Add<fullScreen>("FullScreen").btnTexture = new Texture2D(50, 50);
		Click(35, 35);
		Assert.True(Screen.fullScreen);
		Click(35, 35);
		Assert.False(Screen.fullScreen);
	}

	/// <summary>
	/// A click at (150, 125) must request level 0 at once.
	/// </summary>
	[Fact]
	public void ReloadLevelPlayAgainLoadsLevelZero() {
		Add<ReloadLevel>("Reload");
		Click(150, 125);
		Assert.Equal(0, Engine.LevelRequested);
	}

	/// <summary>
	/// Sixteen fixed frames of 1/30 s must produce a reading of exactly 30 with two decimals.
	/// </summary>
	[Fact]
	public void FpsShowsTheFrameRate() {
		fps meter = Make<fps>("Fps", typeof(GUIText));
		for (int i = 0; i < 16; i++) Engine.Step(1 / 30f);
		Assert.Equal("30.00", meter.guiText.text);
	}

	/// <summary>
	/// The first frame must set time scale to 0.03; after 12 s it must be 1.02, with fog distances
	/// of 34 and 115.4.
	/// </summary>
	[Fact]
	public void SlowMotionRampsTimeAndFogUpFromZero() {
		Add<SlowMotion>("Slow");
		Engine.Step();
		Assert.Equal(0.03f, Time.timeScale, 4);
		Engine.Run(12);
		Assert.Equal(1.02f, Time.timeScale, 3);
		Assert.Equal(34f, RenderSettings.fogStartDistance, 3);
		Assert.Equal(115.4f, RenderSettings.fogEndDistance, 2);
	}

	/// <summary>
	/// Flags follow BlurEffect, GlowEffect, waterSurface, underwaterSurface, aAudioObject. Wire
	/// leaves the surface at y 0, so the camera at y 2 starts above it. At y -1 it is below: every
	/// flag flips, the clip becomes uAudio and fog density is 0.05. Lowering the surface to y -2
	/// restores the first state with fog 0.01.
	/// </summary>
	[Fact]
	public void UnderwaterEffectsSwapAudioFogEffectsAndSurfacesAcrossTheWater() {
		GameObject cam = MainCamera(typeof(AudioSource), typeof(BlurEffect), typeof(GlowEffect)).gameObject;
		UnderwaterEffects water = Wire(Add<UnderwaterEffects>("Water"));
		water.aAudio = new AudioClip();
		water.uAudio = new AudioClip();
		Object[] swapped = { cam.GetComponent<BlurEffect>(), cam.GetComponent<GlowEffect>(), water.waterSurface, water.underwaterSurface, water.aAudioObject };
		Engine.Step();
		Assert.Equal("01101", On(swapped));
		Assert.Same(water.aAudio, cam.audio.clip);
		cam.transform.position = new Vector3(0, -1, 0);
		Engine.Step();
		Assert.Equal("11010", On(swapped));
		Assert.Same(water.uAudio, cam.audio.clip);
		Assert.Equal(0.05f, RenderSettings.fogDensity);
		water.waterSurface.transform.position = new Vector3(0, -2, 0);
		Engine.Step();
		Assert.Equal("01101", On(swapped));
		Assert.Equal(0.01f, RenderSettings.fogDensity);
	}

	[Fact]
	public void FadeGUITextureFadesTowardHalfOrZeroAlpha() {
		FadeGUITexture cross = Add<FadeGUITexture>("Crosshair");
		Engine.Step();
		// The same component keeps its alpha across the four rows. Fifteen frames toward zero
		// reach about 0.25 and twenty more reach 0; fifteen toward half climb back to 0.25 and
		// twenty more stop at 0.5.
		foreach (var (toward, frames, low, high) in new[] { (false, 15, 0.24f, 0.26f), (false, 20, -0.02f, 0f), (true, 15, 0.24f, 0.26f), (true, 20, 0.5f, 0.52f) }) {
			for (int i = 0; i < frames; i++) {
				Engine.Step();
				cross.Fade(toward);
			}
			Assert.InRange(cross.guiTexture.color.a, low, high);
		}
	}

	[Fact]
	public void TimedFadeTextShowsThenFadesAndClears() {
		TimedFadeText message = Add<TimedFadeText>("Message");
		// With one second to live and one to fade, the message is fully opaque at 0.9 s and part
		// faded at 1.5 s. At 2.1 s it is cleared, with its alpha reset to 1.
		message.liveTime = message.fadeTime = 1;
		GUIText text = message.guiText;
		Engine.Step();
		message.SendMessage("Fade", "Checkpoint");
		Engine.Run(0.9f);
		Assert.Equal("Checkpoint", text.text);
		Assert.Equal(1f, text.material.color.a);
		Engine.Run(0.6f);
		Assert.InRange(text.material.color.a, 0.2f, 0.8f);
		Engine.Run(0.6f);
		Assert.Equal("", text.text);
		Assert.Equal(1f, text.material.color.a);
	}

	[Fact]
	public void SetTextureByScreenSizesTheTextureToTheScreen() {
		// On an 800 by 600 screen the square takes the 600 height as its side, and the two-by-one
		// texture the 800 width with a 400 height. Each inset starts at minus half its size, which
		// centres it.
		Screen.width = 800;
		Screen.height = 600;
		GUITexture square = Make<SetTextureByScreen>("Square", typeof(GUITexture)).guiTexture;
		SetTextureByScreen wide = Make<SetTextureByScreen>("Wide", typeof(GUITexture));
		wide.TwoByOne = true;
		Engine.Step();
		Assert.Equal(new Rect(-300, -300, 600, 600), square.pixelInset);
		Assert.Equal(new Rect(-400, -200, 800, 400), wide.guiTexture.pixelInset);
	}

	[Fact]
	public void MiddleScreenMovesTheMarkerToTheCentreHit() {
		Transform cam = MainCamera(typeof(MiddleScreen));
		Transform marker = Wire(cam.GetComponent<MiddleScreen>()).target;
		// The wall is a unit box at x 15, so its near face is at 14.5 and the centre ray from (5,
		// 2, 0) hits (14.5, 2, 0). From z 10 the ray passes the box, which spans z -0.5 to 0.5, so
		// the marker must stay put.
		new GameObject("Wall", typeof(BoxCollider)).transform.position = new Vector3(15, 2, 0);
		Engine.Step();
		Near(new Vector3(14.5f, 2, 0), marker.position);
		cam.position = new Vector3(5, 2, 10);
		Engine.Step();
		Near(new Vector3(14.5f, 2, 0), marker.position);
	}

	[Fact]
	public void AimOffscreenAimsWhileUnseenAndRestoresWhenSeen() {
		// The enemy sits at the origin and the camera at (5, 2, 0). Facing it at 270, the camera
		// leaves the aim object at identity. Turned to 90, it faces away, and within two frames
		// the aim object must point at it within 1.2 degrees; facing it again restores identity.
		AimOffscreen aim = Add<AimOffscreen>("Enemy");
		aim.gameObject.AddComponent<Renderer>();
		aim.aimObject = new GameObject("Gun").transform;
		aim.target = MainCamera();
		aim.target.rotation = Quaternion.Euler(0, 270, 0);	// facing the enemy
		Engine.Step();
		Assert.Equal(Quaternion.identity, aim.aimObject.rotation);
		aim.target.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Run(2 / 60f);
		Assert.True(Vector3.Angle(aim.aimObject.forward, aim.target.position - aim.aimObject.position) < 1.2f);
		aim.target.rotation = Quaternion.Euler(0, 270, 0);
		Engine.Step();
		Assert.Equal(Quaternion.identity, aim.aimObject.rotation);
	}

	/// <summary>
	/// Camera yaw 90 turns relativePosition (0, 0, 1) into world +x, so the effect sits at (5, 2,
	/// 0) + (1, 0, 0) = (6, 2, 0). It follows the camera to (6, 2, 10) in a single frame. The
	/// camerDelay object must match the camera's rotation after 2 s, yet one frame after the move
	/// it is only at z 1.
	/// </summary>
	[Fact]
	public void DelayedCamerasFollowTheMainCamera() {
		Transform cam = MainCamera();
		DelayEffect effect = Add<DelayEffect>("Effect");
		effect.relativePosition = new Vector3(0, 0, 1);
		effect.speed = 6;
		camerDelay lag = Add<camerDelay>("Lag");
		lag.speed = 6;
		Engine.Step();
		Near(new Vector3(6, 2, 0), effect.transform.position);
		Near(new Vector3(5, 0.2f, 0), lag.transform.position);
		Assert.InRange(Quaternion.Angle(effect.transform.rotation, cam.rotation), 75, 85);
		Engine.Run(2);
		Assert.True(Quaternion.Angle(lag.transform.rotation, cam.rotation) < 0.1f);
		cam.position = new Vector3(5, 2, 10);
		Engine.Step();
		Near(new Vector3(6, 2, 10), effect.transform.position);
		Near(new Vector3(5, 2, 1), lag.transform.position);
	}

	/// <summary>
	/// Both objects start under Rig. The one with ParentName Holder must move under Holder on the
	/// first frame, and the one with SetOtherParent false must lose its parent. With the same 1 s
	/// destruction settings, only the first is gone after 1.1 s.
	/// </summary>
	[Fact]
	public void DetachFromParentReparentsUnderItsParentNameThenDestroys() {
		DetachFromParent shell = Add<DetachFromParent>("Shell"), loose = Add<DetachFromParent>("Loose");
		shell.ParentName = "Holder";
		loose.SetOtherParent = false;
		shell.destroyAfterSomeTime = loose.destroyAfterSomeTime = true;
		shell.destructionTime = loose.destructionTime = 1;
		shell.transform.parent = loose.transform.parent = new GameObject("Rig").transform;
		GameObject holder = new GameObject("Holder");
		Engine.Step();
		Assert.Same(holder.transform, shell.transform.parent);
		Assert.Null(loose.transform.parent);
		Engine.Run(1.1f);
		Assert.False(shell);
		Assert.True(loose);
	}

	/// <summary>
	/// After 1.3 s and 16 s more, the position must have changed and must keep z at 0, matching the
	/// zero z range. It must also stay within 2.24 of the start, since a (1, 2, 0) offset is about
	/// 2.236 long.
	/// </summary>
	[Fact]
	public void SmoothRandomPositionJittersAroundItsStart() {
		SmoothRandomPosition jitter = Add<SmoothRandomPosition>("Jitter");
		jitter.transform.position = new Vector3(10, 0, 0);
		jitter.range = new Vector3(1, 2, 0);
		Engine.Run(1.3f);
		Vector3 was = jitter.transform.position;
		Engine.Run(16);
		Vector3 now = jitter.transform.position;
		Assert.True(was != now);
		Assert.True(Vector3.Distance(now, new Vector3(10, 0, 0)) < 2.24f && now.z == 0);
	}

	/// <summary>
	/// The path prefab is tagged Path and carries a 0.1 s Take 001 clip. On the first frame a path
	/// instance must play it at speed 0.01, with a cloned box as its first child. After 16 s that
	/// instance must be gone while other Path objects remain.
	/// </summary>
	[Fact]
	public void AnimateBoxesSpawnsBoxesOnSlowAnimatedPaths() {
		GameObject path = Prefab("Path", typeof(Animation));
		path.tag = "Path";
		path.animation.clip = new AnimationClip { name = "Take 001", length = 0.1f };
		animateBoxes boxes = Add<animateBoxes>("Boxes");
		boxes.animationPath = path;
		boxes.theBoxes = new[] { Prefab("Crate"), Prefab("Barrel") };
		Engine.Step();
		GameObject first = GameObject.FindWithTag("Path");
		Assert.Equal(0.01f, first.animation["Take 001"].speed);
		Assert.True(first.animation.IsPlaying("Take 001"));
		Assert.EndsWith("(Clone)", first.transform.GetChild(0).name);
		Engine.Run(16);
		Assert.False(first);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Path"));
	}

	/// <summary>
	/// The clip named test must be 10 s long and still playing after 17 s, past its length, so it
	/// loops.
	/// </summary>
	[Fact]
	public void ConveyorBeltLoopsATenSecondScrollClip() {
		conveyorBelt belt = Add<conveyorBelt>("Belt");
		belt.agl = Add<Renderer>("BeltMesh").gameObject;
		Engine.Step();
		Assert.True(belt.agl.animation.IsPlaying("test"));
		Assert.Equal(10f, belt.agl.animation["test"].length);
		Engine.Run(17);
		Assert.True(belt.agl.animation.IsPlaying("test"));
	}

	/// <summary>
	/// Idle plays at rest, and forward plus Fire1 plays shoot and walk. By 1.3 s the one-second
	/// shoot clip is over and only walk plays; releasing the axis returns to idle. The
	/// WalkAnimationPlay object only has to play walk on the first frame.
	/// </summary>
	[Fact]
	public void WalkIdleAndShootClipsFollowTheInput() {
		Animation soldier = Anim<animati>("shoot", "walk", "idle"), walker = Anim<WalkAnimationPlay>("walk");
		Engine.Step();
		Assert.Equal("001", Playing(soldier));
		Assert.True(walker.IsPlaying("walk"));
		Input.SetAxis("Vertical", 1);
		Input.SetButton("Fire1", true);
		Engine.Step();
		Assert.Equal("110", Playing(soldier));
		Input.SetButton("Fire1", false);
		At(1.3f);
		Assert.Equal("010", Playing(soldier));
		Input.SetAxis("Vertical", 0);
		Engine.Step();
		Assert.Equal("001", Playing(soldier));
	}

	/// <summary>
	/// After a second the rigidbody must still be at the origin.
	/// </summary>
	[Fact]
	public void IaPutsTheRigidbodyToSleep() {
		Rigidbody sleeper = Make<ia>("Sleeper", typeof(Rigidbody)).rigidbody;
		Engine.Run(1);
		Assert.Equal(Vector3.zero, sleeper.transform.position);
	}

	/// <summary>
	/// The target and its child must both be inactive on the first frame, and both active once the
	/// tagged player moves into the trigger.
	/// </summary>
	[Fact]
	public void EnableOnTouchShowsTheTargetWhenThePlayerEnters() {
		EnableOnTouch touch = Make<EnableOnTouch>("Door", typeof(BoxCollider));
		touch.collider.isTrigger = true;
		touch.target = new GameObject("Sign");
		GameObject signLight = new GameObject("Light");
		signLight.transform.parent = touch.target.transform;
		GameObject player = new GameObject("Player", typeof(CharacterController)) { tag = "Player" };
		player.transform.position = new Vector3(0, 0, -10);
		Engine.Step();
		Assert.Equal("00", On(touch.target, signLight));
		player.transform.position = touch.transform.position;
		Engine.Run(0.1f);
		Assert.Equal("11", On(touch.target, signLight));
	}

	/// <summary>
	/// At 0.95 s both the object's own renderer and the child's must be at half alpha; two seconds
	/// later the object must be destroyed.
	/// </summary>
	[Fact]
	public void FadeOutdestroyFadesItsRenderersThenDestroysItself() {
		GameObject smoke = new GameObject("Smoke", typeof(Renderer), typeof(FadeOutdestroy));
		Renderer puff = Add<Renderer>("Puff");
		puff.transform.parent = smoke.transform;
		At(0.95f);
		Assert.Equal(0.5f, smoke.renderer.material.color.a, 4);
		Assert.Equal(0.5f, puff.material.color.a, 4);
		Engine.Run(2);
		Assert.False(smoke);
	}
}
