// Test helpers: each test starts from an empty engine and builds its objects as a scene would.
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {
	protected SceneTest() { Engine.Reset(); }

	protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
	// A left click for one frame; guiY counts from the top as GUI rects do.
	protected static void Click(float x, float guiY) {
		Input.mousePosition = new Vector3(x, Screen.height - guiY, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Step();
	}
	// A finger on the screen for one frame; guiY counts from the top as GUI rects do.
	protected static void Tap(float x, float guiY) {
		int id = Input.AddTouch(new Vector2(x, Screen.height - guiY));
		Engine.Step();
		Input.EndTouch(id);
		Engine.Step();
	}
	// The runner level's player: a Runner on its CharacterController above a long ground collider.
	protected static Runner BuildRunner() {
		GameObject ground = new GameObject("Ground", typeof(BoxCollider));
		ground.transform.position = new Vector3(0, -0.5f, 500);
		ground.transform.localScale = new Vector3(100, 1, 1200);
		GameObject cameraAnim = new GameObject("CameraAnim", typeof(Animation));
		foreach (string clip in new[] { "cameraRun", "jumpLook", "climb" }) cameraAnim.animation.AddClip(new AnimationClip { length = 1 }, clip);
		GameObject player = new GameObject("Player", typeof(CharacterController), typeof(Runner));
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0);
		Runner runner = player.GetComponent<Runner>();
		runner.cameraAnim = cameraAnim;
		runner.cameraTransform = cameraAnim.transform;
		runner.whiteScreen = Add<GUITexture>("White");
		runner.climbAnimations = new[] { "climb" };
		runner.walkSounds = new[] { new AudioClip { length = 0.2f } };
		runner.soundObj = new GameObject("Sound");
		return runner;
	}
	// An on-screen touch button, 100 pixels square, on the bottom edge at x.
	protected static Joystick1 Button(float x) {
		Joystick1 button = Add<Joystick1>("Button");
		button.guiTexture.pixelInset = new Rect(x, 0, 100, 100);
		return button;
	}
	protected static GameObject Prefab(string name, params System.Type[] components) { return Engine.MarkAsset(new GameObject(name, components)); }
}
