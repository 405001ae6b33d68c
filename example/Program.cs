// The host's part for the runner level ("run"), as the engine would play it: builds the level's objects from the
// game's own classes, then runs the frame loop on the engine stand-in until a level is asked for or time is up.
using System;
using System.Globalization;
using UnityEngine;

static class Program {
	static void Main(string[] args) {
		// The first argument caps the run in seconds and is read with the invariant culture, so
		// "90.5" parses the same on every locale. Without an argument the run stops after 60
		// seconds.
		float limit = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
		// Clears every object, coroutine, invoke and PlayerPrefs value left from earlier, so the
		// high scores printed at the end come from this run only.
		Engine.Reset();

		GameObject ground = new GameObject("Ground", typeof(BoxCollider));
		ground.transform.position = new Vector3(0, -0.5f, 200);
		ground.transform.localScale = new Vector3(40, 1, 500);
		GUITexture white = new GameObject("WhiteScreen", typeof(GUITexture)).guiTexture;

		GameObject cameraObj = new GameObject("Main Camera", typeof(Camera), typeof(Animation));
		cameraObj.tag = "MainCamera";
		// Each clip is added under its own name with a length of 1, so the camera's Animation can
		// play it by that name.
		foreach (string clip in new[] { "cameraRun", "jumpLook", "climb" }) cameraObj.animation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);

		GameObject sound = new GameObject("Sound", typeof(AudioSource));
		GameObject music = new GameObject("Music", typeof(AudioSource), typeof(MusicControl));
		MusicControl control = music.GetComponent<MusicControl>();
		control.musicObj = music;
		control.soundObj = sound;
		control.whiteScreen = white;
		control.myMusic = new[] { new AudioClip { name = "track1", length = 30 }, new AudioClip { name = "track2", length = 40 } };

		GameObject player = new GameObject("Player", typeof(CharacterController), typeof(Runner));
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0);
		// Parenting the camera to the player makes the camera move with the runner.
		cameraObj.transform.parent = player.transform;
		Runner runner = player.GetComponent<Runner>();
		runner.cameraTransform = cameraObj.transform;
		runner.cameraAnim = cameraObj;
		runner.whiteScreen = white;
		runner.soundObj = music;
		runner.climbAnimations = new[] { "climb" };
		runner.walkSounds = new[] { new AudioClip { name = "step", length = 0.2f } };

		GameObject scoreObj = new GameObject("Score", typeof(TextMesh), typeof(GunRunScore));
		GunRunScore score = scoreObj.GetComponent<GunRunScore>();
		score.Player = player;
		score.scoreText = scoreObj.GetComponent<TextMesh>();

		GameObject end = new GameObject("GameOver", typeof(BoxCollider), typeof(GameOver));
		// This is a trigger box, not a solid wall. It stands across the track at z=90 and is 40
		// wide and 10 high.
		end.collider.isTrigger = true;
		end.transform.position = new Vector3(0, 1, 90);
		end.transform.localScale = new Vector3(40, 10, 1);
		GameOver gameOver = end.GetComponent<GameOver>();
		gameOver.whiteScreen = new GameObject("GameOverScreen", typeof(GUITexture)).guiTexture;
		gameOver.scoreObj = scoreObj;

		float nextPrint = 0f;
		// The loop ends once a script asks for a level through Application.LoadLevel or the time
		// limit is reached. Each Step is one 60th of a second.
		while (Engine.LevelRequested == null && Time.realtimeSinceStartup < limit) {
			Engine.Step(1f / 60f);
			// Prints about once per game second. nextPrint starts at 0, so the first frame prints
			// and moves it to 1. After that, nothing prints until Time.time reaches 1, then 2, and
			// so on.
			if (Time.time < nextPrint) continue;
			nextPrint += 1f;
			Console.WriteLine("t={0,3:0}s  {1,-14} runner at {2}", Time.time, score.scoreText.text, player.transform.position);
		}
		Console.WriteLine("Level asked for: " + (Engine.LevelRequested ?? "none"));
		// PlayerPrefs were emptied by Engine.Reset, so only scores stored by scripts during this
		// run show here.
		for (int i = 1; i <= 5; i++) Console.WriteLine("HighScore" + i + ": " + PlayerPrefs.GetInt("HighScore" + i));
	}
}
