using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : SceneTest {
	// Image effects on the camera, found by UnderwaterEffects by name.
	class BlurEffect : MonoBehaviour { }
	class GlowEffect : MonoBehaviour { }

	static string On(params Object[] xs) { return string.Concat(xs.Select(x => (x is Behaviour b ? b.enabled : x is Renderer r ? r.enabled : ((GameObject)x).active) ? "1" : "0")); }
	static void At(float time) { Engine.Run(time - Time.time); }
	static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 0.01f, want + " != " + got); }
	static T Make<T>(string name, params System.Type[] others) where T : Component { return new GameObject(name, others).AddComponent<T>(); }
	// Links each empty object field to a new object, as the scene's inspector would.
	static T Wire<T>(T script) where T : Component {
		foreach (var f in typeof(T).GetFields())
			if (f.GetValue(script) == null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))) {
				GameObject g = new GameObject(f.Name);
				f.SetValue(script, f.FieldType == typeof(GameObject) ? g : f.FieldType == typeof(Transform) ? g.transform : g.AddComponent(f.FieldType));
			}
		return script;
	}
	static string Playing(Animation a) { return string.Concat(new[] { "shoot", "walk", "idle" }.Select(n => a.IsPlaying(n) ? "1" : "0")); }
	static Animation Anim<T>(params string[] clips) where T : Component {
		Animation a = Make<T>(typeof(T).Name, typeof(Animation)).animation;
		foreach (string c in clips) a.AddClip(new AnimationClip { length = 1 }, c);
		return a;
	}

	[Fact]
	public void IntroCamerasHandOverAndTheLastCoinCongratulates() {
		ig hide = Wire(Add<ig>("ig"));
		d fly = Wire(Add<d>("d"));
		jp intro = Wire(Add<jp>("jp"));
		Object[] shown = { hide.joystick, hide.gui, fly.flyingCam, fly.fpsCam, fly.joystick, intro.helicopterCam1, intro.helicopterCam2, intro.helicopterCam5, intro.fpsCam, intro.PlayStart, intro.Coins };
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
		Assert.Equal("00100100000", On(shown));
		Assert.Equal("11100", On(ending));
		At(10.1f);
		Assert.Equal("11100100000", On(shown));
		Assert.Equal(0f, GUI.color.a);
		At(22.1f);
		Assert.Equal("11100010000", On(shown));
		At(30.1f);
		Assert.Equal("11100000110", On(shown));
		At(31.2f);
		Assert.Equal("11100000101", On(shown));
		At(35.1f);
		Assert.Equal("01100", On(ending));
		At(50.1f);
		Assert.Equal("11011000101", On(shown));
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
	public void PauseFullScreenPlayAgainAndFrameRate() {
		Add<HideMouse>("Pause");
		Add<fullScreen>("FullScreen").btnTexture = new Texture2D(50, 50);
		Add<ReloadLevel>("Reload");
		fps meter = Make<fps>("Fps", typeof(GUIText));
		for (int i = 0; i < 16; i++) Engine.Step(1 / 30f);
		Assert.Equal("30.00", meter.guiText.text);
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
		Click(35, 35);
		Assert.True(Screen.fullScreen);
		Click(35, 35);
		Assert.False(Screen.fullScreen);
		Click(150, 125);
		Assert.Equal(0, Engine.LevelRequested);
	}

	[Fact]
	public void SlowMotionRampsUpAndCrossingTheWaterSwapsEffects() {
		Add<SlowMotion>("Slow");
		Engine.Step();
		Assert.Equal(0.03f, Time.timeScale, 4);
		Engine.Run(12);
		Assert.Equal(1.02f, Time.timeScale, 3);
		Assert.Equal(34f, RenderSettings.fogStartDistance, 3);
		Assert.Equal(115.4f, RenderSettings.fogEndDistance, 2);

		Engine.Reset();
		GameObject cam = new GameObject("Camera", typeof(Camera), typeof(AudioSource), typeof(BlurEffect), typeof(GlowEffect)) { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 5, 0);
		UnderwaterEffects water = Wire(Add<UnderwaterEffects>("Water"));
		water.disableEffects = new[] { "GlowEffect" };
		water.aAudio = new AudioClip();
		water.uAudio = new AudioClip();
		Object[] swapped = { cam.GetComponent<BlurEffect>(), cam.GetComponent<GlowEffect>(), water.waterSurface, water.underwaterSurface, water.aAudioObject };
		Engine.Step();
		Assert.Equal("01101", On(swapped));
		Assert.Same(water.aAudio, cam.audio.clip);
		cam.transform.position = new Vector3(0, -1, 0);
		Engine.Step();
		Assert.Equal("10010", On(swapped));
		Assert.Same(water.uAudio, cam.audio.clip);
		Assert.Equal(0.05f, RenderSettings.fogDensity);
		water.waterSurface.transform.position = new Vector3(0, -2, 0);
		Engine.Step();
		Assert.Equal("01101", On(swapped));
		Assert.Equal(0.01f, RenderSettings.fogDensity);
	}

	[Fact]
	public void CrosshairAndTimedTextFadeAndTexturesFitTheScreen() {
		Screen.width = 800;
		Screen.height = 600;
		GUITexture square = Make<SetTextureByScreen>("Square", typeof(GUITexture)).guiTexture;
		SetTextureByScreen wide = Make<SetTextureByScreen>("Wide", typeof(GUITexture));
		wide.TwoByOne = true;
		FadeGUITexture cross = Add<FadeGUITexture>("Crosshair");
		TimedFadeText message = Add<TimedFadeText>("Message");
		message.liveTime = message.fadeTime = 1;
		GUIText text = message.guiText;
		Engine.Step();
		Assert.Equal(new Rect(-300, -300, 600, 600), square.pixelInset);
		Assert.Equal(new Rect(-400, -200, 800, 400), wide.guiTexture.pixelInset);
		foreach (var (toward, frames, low, high) in new[] { (false, 15, 0.24f, 0.26f), (false, 20, -0.02f, 0f), (true, 15, 0.24f, 0.26f), (true, 20, 0.5f, 0.52f) }) {
			for (int i = 0; i < frames; i++) {
				Engine.Step();
				cross.Fade(toward);
			}
			Assert.InRange(cross.guiTexture.color.a, low, high);
		}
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
	public void CentreMarkerOffscreenAimCameraFollowersAndDetach() {
		GameObject cam = new GameObject("Camera", typeof(Camera), typeof(MiddleScreen)) { tag = "MainCamera" };
		cam.transform.position = new Vector3(5, 2, 0);
		cam.transform.rotation = Quaternion.Euler(0, 90, 0);
		Transform marker = Wire(cam.GetComponent<MiddleScreen>()).target;
		new GameObject("Wall", typeof(BoxCollider)).transform.position = new Vector3(15, 2, 0);
		DelayEffect effect = Add<DelayEffect>("Effect");
		effect.relativePosition = new Vector3(0, 0, 1);
		effect.speed = 6;
		camerDelay lag = Add<camerDelay>("Lag");
		lag.speed = 6;
		DetachFromParent shell = Add<DetachFromParent>("Shell"), loose = Add<DetachFromParent>("Loose");
		shell.ParentName = "Holder";
		loose.SetOtherParent = false;
		shell.destroyAfterSomeTime = loose.destroyAfterSomeTime = true;
		shell.destructionTime = loose.destructionTime = 1;
		shell.transform.parent = loose.transform.parent = new GameObject("Rig").transform;
		GameObject holder = new GameObject("Holder");
		AimOffscreen aim = Add<AimOffscreen>("Enemy");
		aim.aimObject = new GameObject("Gun").transform;
		aim.target = cam.transform;
		Engine.Step();
		Near(new Vector3(14.5f, 2, 0), marker.position);
		Near(new Vector3(6, 2, 0), effect.transform.position);
		Near(new Vector3(5, 0.2f, 0), lag.transform.position);
		Assert.Same(holder.transform, shell.transform.parent);
		Assert.Null(loose.transform.parent);
		Assert.InRange(Quaternion.Angle(effect.transform.rotation, cam.transform.rotation), 75, 85);
		Assert.Equal(Quaternion.identity, aim.aimObject.rotation);
		aim.SendMessage("OnBecameInvisible");
		Engine.Step();
		Assert.True(Vector3.Angle(aim.aimObject.forward, cam.transform.position - aim.aimObject.position) < 1.2f);
		aim.SendMessage("OnBecameVisible");
		Engine.Step();
		Assert.Equal(Quaternion.identity, aim.aimObject.rotation);
		Engine.Run(2);
		Assert.True(Quaternion.Angle(lag.transform.rotation, cam.transform.rotation) < 0.1f);
		Assert.False(shell);
		Assert.True(loose);
		cam.transform.position = new Vector3(5, 2, 10);
		Engine.Step();
		Near(new Vector3(14.5f, 2, 0), marker.position);
		Near(new Vector3(6, 2, 10), effect.transform.position);
		Near(new Vector3(5, 2, 1), lag.transform.position);
	}

	[Fact]
	public void JitterBoxesBeltClipsSleepTouchAndFadeOut() {
		SmoothRandomPosition jitter = Add<SmoothRandomPosition>("Jitter");
		jitter.transform.position = new Vector3(10, 0, 0);
		jitter.range = new Vector3(1, 2, 0);
		GameObject path = Prefab("Path", typeof(Animation));
		path.tag = "Path";
		path.animation.clip = new AnimationClip { name = "Take 001", length = 0.1f };
		animateBoxes boxes = Add<animateBoxes>("Boxes");
		boxes.animationPath = path;
		boxes.theBoxes = new[] { Prefab("Crate"), Prefab("Barrel") };
		conveyorBelt belt = Add<conveyorBelt>("Belt");
		belt.agl = Add<Renderer>("BeltMesh").gameObject;
		Animation soldier = Anim<animati>("shoot", "walk", "idle"), walker = Anim<WalkAnimationPlay>("walk");
		Rigidbody sleeper = Make<ia>("Sleeper", typeof(Rigidbody)).rigidbody;
		EnableOnTouch touch = Make<EnableOnTouch>("Door", typeof(BoxCollider));
		touch.collider.isTrigger = true;
		touch.target = new GameObject("Sign");
		GameObject signLight = new GameObject("Light");
		signLight.transform.parent = touch.target.transform;
		GameObject player = new GameObject("Player", typeof(CharacterController)) { tag = "Player" };
		player.transform.position = new Vector3(0, 0, -10);
		GameObject smoke = new GameObject("Smoke", typeof(Renderer), typeof(FadeOutdestroy));
		Renderer puff = Add<Renderer>("Puff");
		puff.transform.parent = smoke.transform;
		Engine.Step();
		GameObject first = GameObject.FindWithTag("Path");
		Assert.Equal(0.01f, first.animation["Take 001"].speed);
		Assert.EndsWith("(Clone)", first.transform.GetChild(0).name);
		Assert.True(belt.agl.animation.IsPlaying("test"));
		Assert.Equal(10f, belt.agl.animation["test"].length);
		Assert.Equal("001", Playing(soldier));
		Assert.True(walker.IsPlaying("walk"));
		Assert.Equal("00", On(touch.target, signLight));
		Input.SetAxis("Vertical", 1);
		Input.SetButton("Fire1", true);
		Engine.Step();
		Assert.Equal("111", Playing(soldier));
		Input.SetButton("Fire1", false);
		player.transform.position = touch.transform.position;
		At(0.95f);
		Assert.Equal("11", On(touch.target, signLight));
		Assert.Equal(0.5f, smoke.renderer.material.color.a, 4);
		Assert.Equal(0.5f, puff.material.color.a, 4);
		At(1.3f);
		Assert.Equal("011", Playing(soldier));
		Vector3 was = jitter.transform.position;
		Engine.Run(16);
		Vector3 now = jitter.transform.position;
		Assert.True(was != now);
		Assert.True(Vector3.Distance(now, new Vector3(10, 0, 0)) < 2.24f && now.z == 0);
		Assert.False(first);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Path"));
		Assert.True(belt.agl.animation.IsPlaying("test"));
		Assert.False(smoke);
		Assert.Equal(Vector3.zero, sleeper.transform.position);
	}
}
