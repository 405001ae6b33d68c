/*
 * Exercises the runner game's scripts: logo and splash screens, and the menu with its options,
 * high scores, credits and quit dialog. It also covers the running player with its pause menu,
 * boosters and jumps, plus the score keeper, music, and the tutorial and track trigger zones. Each
 * test builds only what it needs with Add, BuildRunner and the local helpers, then drives it with
 * taps, keys, tilt or messages. Bounded engine runs then wait for a requested level, a quit or a
 * state change. Looping tests call Engine.Reset first so every case starts from an empty scene.
 * Scores and option toggles pass through PlayerPrefs under HighScore1 to HighScore5, LastScore,
 * tut, soundBol and musicBol.
 */
using UnityEngine;
using Xunit;

public class RunnerGameTests : SceneTest {
	[Fact]
	public void LogoLoadingFadesTheLogoThenTheNameIntoTheMenu() {
		LogoLoading loading = Add<LogoLoading>("Loading");
		loading.logo = Add<GUITexture>("Logo");
		loading.gameName = Add<GUITexture>("Name");
		Engine.Run(2.5f);
		Assert.True(loading.logo.color.a > 0.5f);
		Assert.Equal(0f, loading.gameName.color.a);
		Engine.Run(4f, () => !loading.logo.gameObject.active);
		Engine.Run(1f);	// 0.5 s wait, then 0.02 every 0.05 s
		// After the 0.5 s wait, the remaining 0.5 s is ten steps of 0.02, about 0.2, inside the
		// 0.1 to 0.3 range.
		Assert.InRange(loading.gameName.color.a, 0.1f, 0.3f);
		// Within 12 more seconds "menu" must be requested, with both textures switched off by
		// then.
		Assert.True(Engine.Run(12f, () => Engine.LevelRequested != null));
		Assert.Equal("menu", Engine.LevelRequested);
		Assert.False(loading.logo.gameObject.active);
		Assert.False(loading.gameName.gameObject.active);
	}

	/// <summary>
	/// GameOver must freeze the score, which stays unchanged a second later, and store it as
	/// LastScore.
	/// </summary>
	[Fact]
	public void GunRunScoreRisesWhileRunningAndGameOverRanksIt() {
		int[] table = { 500, 400, 3, 2, 1 };
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("HighScore" + (i + 1), table[i]);
		GunRunScore score = Add<GunRunScore>("Score");
		score.Player = BuildRunner().gameObject;
		score.scoreText = Add<TextMesh>("ScoreText");
		Engine.Run(5f);
		Assert.True(score.score > 10, "score " + score.score);
		Assert.Equal("SCORE : " + score.score, score.scoreText.text);
		score.SendMessage("GameOver");
		int final = score.score;
		Engine.Run(1f);
		Assert.Equal(final, score.score);
		Assert.Equal(final, PlayerPrefs.GetInt("LastScore"));
		// The score after 5 s exceeds 10, so it ranks third in the seeded table: 3 and 2 move down
		// and 1 drops off, giving 500, 400, final, 3, 2.
		int[] expected = { 500, 400, final, 3, 2 };
		for (int i = 0; i < 5; i++) Assert.Equal(expected[i], PlayerPrefs.GetInt("HighScore" + (i + 1)));
	}

	/// <summary>
	/// At 0.9 s the SplashScreen plane must still be transparent, and above alpha 1 by 3 s. No
	/// level is requested until the 2.5 s wait after that, when level index 1, an int rather than a
	/// name, must be requested. The plane on jm only has its alpha checked at the same times.
	/// </summary>
	[Fact]
	public void SplashScreenFadesThePlaneInAndOutIntoLevelOne() {
		SplashScreen splash = Add<SplashScreen>("Splash");
		splash.splashPlane = Add<Renderer>("Plane").transform;
		jm other = Add<jm>("Splash2");
		other.splashPlane = Add<Renderer>("Plane2").transform;
		Engine.Run(0.9f);
		Assert.Equal(0f, Alpha(splash.splashPlane));
		Assert.True(Alpha(other.splashPlane) > 1.5f);
		Engine.Run(2.1f);
		Assert.True(Alpha(splash.splashPlane) > 1f);
		Assert.True(Alpha(other.splashPlane) < 0f);
		Assert.Null(Engine.LevelRequested);
		Assert.True(Engine.Run(2.5f, () => Engine.LevelRequested != null));
		Assert.Equal(1, Engine.LevelRequested);
	}

	/// <summary>
	/// The tap at (900, 100) must hide the start text, and the tap at (100, 100) show the loading
	/// texture. With no tut preference the first run goes to "tutorial" and stores tut as 1; with
	/// tut already 1 the same taps lead to "run". The last case builds the menu after only 1 s and
	/// must still reach a level.
	/// </summary>
	[Fact]
	public void GunRunMenuTapOpensTheMenuAndRunLoadsTheTutorialFirst() {
		GunRunMenu menu = Menu();
		Tap(900, 100);
		Assert.False(menu.startMesh.gameObject.active);
		Tap(100, 100);
		Assert.True(menu.loadingGUI.gameObject.active);
		Assert.True(Engine.Run(4f, () => Engine.LevelRequested != null));
		Assert.Equal("tutorial", Engine.LevelRequested);
		Assert.Equal(1, PlayerPrefs.GetInt("tut"));
		Engine.Reset();
		PlayerPrefs.SetInt("tut", 1);
		Menu();
		Tap(900, 100);
		Tap(100, 100);
		Assert.True(Engine.Run(4f, () => Engine.LevelRequested != null));
		Assert.Equal("run", Engine.LevelRequested);
		Engine.Reset();
		Menu(1f);	// the white screen still fading out
		Tap(900, 100);
		Tap(100, 100);
		Assert.True(Engine.Run(4f, () => Engine.LevelRequested != null));
	}

	/// <summary>
	/// In each case the taps at (350, 450) and (500, 450) must set soundBol and musicBol to 1 and
	/// mute both the menu's and the music object's audio; the final tap at x 780 or 640 picks the
	/// level.
	/// </summary>
	[Fact]
	public void GunRunMenuOptionsSaveTheTogglesAndOpenCreditsOrTutorial() {
		foreach (var (buttonX, level) in new[] { (780f, "credits"), (640f, "tutorial") }) {
			Engine.Reset();
			GunRunMenu menu = Menu();
			Tap(900, 100);
			Tap(100, 480);
			Tap(350, 450);
			Tap(500, 450);
			Assert.Equal(1, PlayerPrefs.GetInt("soundBol"));
			Assert.Equal(1, PlayerPrefs.GetInt("musicBol"));
			Assert.Equal(0f, menu.audio.volume);
			Assert.Equal(0f, menu.musicComponent.audio.volume);
			Tap(buttonX, 450);
			Assert.True(Engine.Run(3f, () => Engine.LevelRequested != null));
			Assert.Equal(level, Engine.LevelRequested);
		}
	}

	/// <summary>
	/// The local list must show the five scores from SetHighScores, 50 down to 10, in the tabbed
	/// layout, and the tap at (600, 600) hides it. After Escape, a tap at (560, 520) must not quit
	/// within 2 s; the taps at (100, 700) and (400, 520) must quit within 3 s.
	/// </summary>
	[Fact]
	public void GunRunMenuShowsTheLocalTopFiveAndExitsOnYes() {
		SetHighScores();
		GunRunMenu menu = Menu();
		Tap(900, 100);
		Tap(100, 300);
		Tap(350, 270);
		Assert.True(menu.localMesh.gameObject.active);
		Assert.Equal("YOUR HIGHSCORES\n\t1.\t\t\t\t50\n\t2.\t\t\t\t40\n\t3.\t\t\t\t30\n\t4.\t\t\t\t20\n\t5.\t\t\t\t10", menu.localMesh.text);
		Tap(600, 600);
		Assert.False(menu.localMesh.gameObject.active);
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
		Tap(560, 520);
		Assert.False(Engine.Run(2f, () => Engine.QuitRequested));
		Tap(100, 700);
		Tap(400, 520);
		Assert.True(Engine.Run(3f, () => Engine.QuitRequested));
	}

	/// <summary>
	/// After 2.5 s the runner must be between z 13 and 16 with its first walk sound loaded. Tilt
	/// with acceleration y 0.5 must move it more than 0.8 toward negative x in a second. A tap at y
	/// 100 must peak between 2.3 and 2.7, and one at y 600 between 1.3 and 1.6.
	/// </summary>
	[Fact]
	public void RunnerRunsSteersByTiltAndJumpsHighOrLowByTaps() {
		Runner runner = BuildRunner();
		Engine.Run(2.5f);
		Vector3 start = runner.transform.position;
		Assert.InRange(start.z, 13f, 16f);
		Assert.Same(runner.walkSounds[0], runner.audio.clip);
		Input.acceleration = new Vector3(0, 0.5f, 0);
		Engine.Run(1f);
		Assert.True(runner.transform.position.x < start.x - 0.8f);
		Tap(500, 100);
		Assert.InRange(Peak(runner, 1.5f), 2.3f, 2.7f);
		Tap(500, 600);
		Assert.InRange(Peak(runner, 1.5f), 1.3f, 1.6f);
		// Off the edge after a while on the ground, the fall starts from rest.
		Engine.Run(2f);
		// The ground goes after 2 s of running on it, and the first 0.25 s of the fall must drop
		// the runner by 0.4 to 0.9.
		Object.Destroy(GameObject.Find("Ground"));
		float y = runner.transform.position.y;
		Engine.Run(0.25f);
		Assert.InRange(runner.transform.position.y, y - 0.9f, y - 0.4f);
	}

	[Fact]
	public void RunnerPauseStopsTimeAndItsButtonsResumeRestartGoToMenuOrQuit() {
		// Escape must pause at time scale 0.01 with the white screen at 0.4 alpha; the tap at
		// (512, 100) resumes and (50, 50) pauses again. The last tap's y picks the outcome: 300
		// restarts ("run", or "tutorial" with isTutorial), 450 goes to "menu", and 700 quits
		// without a level.
		foreach (var (tutorial, guiY, level) in new (bool, float, string)[] { (false, 300, "run"), (true, 300, "tutorial"), (false, 450, "menu"), (false, 700, null) }) {
			Engine.Reset();
			Runner runner = BuildRunner();
			runner.isTutorial = tutorial;
			Engine.Run(2.5f);
			Input.SetKey(KeyCode.Escape, true);
			Engine.Step();
			Input.SetKey(KeyCode.Escape, false);
			Assert.Equal(0.01f, Time.timeScale);
			Assert.Equal(0.4f, runner.whiteScreen.color.a);
			Tap(512, 100);
			Assert.Equal(1f, Time.timeScale);
			Tap(50, 50);
			Assert.Equal(0.01f, Time.timeScale);
			Tap(512, guiY);
			Assert.True(Engine.Run(4f, () => Engine.LevelRequested != null || Engine.QuitRequested));
			Assert.Equal(level, Engine.LevelRequested);
			Assert.Equal(level == null, Engine.QuitRequested);
		}
	}

	[Fact]
	public void RunnerBoostersSpeedUpLockSteeringAndRaiseJumps() {
		// Each booster message must raise speed to its top value within 0.5 s and hold x still for
		// a second despite the tilt. Speed must then fall back to mainSpeed within 4 s.
		foreach (var (booster, top) in new[] { ("SpeedOne", 100f), ("SpeedTwo", 150f), ("SpeedThree", 170f) }) {
			Engine.Reset();
			Runner runner = BuildRunner();
			Engine.Run(2.5f);
			Input.acceleration = new Vector3(0, 0.5f, 0);
			runner.SendMessage(booster);
			Engine.Run(0.5f);
			Assert.Equal(top, runner.speed);
			float x = runner.transform.position.x;
			Engine.Run(1f);
			Assert.Equal(x, runner.transform.position.x);
			Assert.True(Engine.Run(4f, () => runner.speed == runner.mainSpeed));
		}
		Engine.Reset();
		Runner jumper = BuildRunner();
		Engine.Run(2.5f);
		// Jumpy alone, with no tap, must lift the runner above 14 within 3 s. After LessGravity a
		// tap peaks between 3.9 and 4.3. Ten seconds later the normal 2.3 to 2.7 peak must be
		// back.
		jumper.SendMessage("Jumpy");
		Assert.True(Peak(jumper, 3f) > 14f);
		jumper.SendMessage("LessGravity");
		Tap(500, 100);
		Assert.InRange(Peak(jumper, 2f), 3.9f, 4.3f);
		Engine.Run(10f);
		Tap(500, 100);
		Assert.InRange(Peak(jumper, 2f), 2.3f, 2.7f);
	}

	[Fact]
	public void GameOverTriggerFadesWhiteStoresTheScoreAndLoadsSetScore() {
		Runner runner = BuildRunner();
		// The zone stands at z 20. The runner must be past z 28 when "setScoreOnl" is requested
		// within 8 s, with the white screen nearly opaque and the running score stored as
		// LastScore.
		GameOver over = Zone<GameOver>(20);
		over.whiteScreen = Add<GUITexture>("OverWhite");
		GunRunScore score = Add<GunRunScore>("Score");
		score.Player = runner.gameObject;
		score.scoreText = Add<TextMesh>("ScoreText");
		over.scoreObj = score.gameObject;
		Assert.True(Engine.Run(8f, () => Engine.LevelRequested != null));
		Assert.Equal("setScoreOnl", Engine.LevelRequested);
		Assert.True(runner.transform.position.z > 28f);
		Assert.True(over.whiteScreen.color.a > 0.98f);
		Assert.True(score.score > 0);
		Assert.Equal(score.score, PlayerPrefs.GetInt("LastScore"));
	}

	/// <summary>
	/// This screen must draw the scores in a GUI Box with spaces rather than tabs, and the tap at
	/// (700, 600) must request "menu" at once, with no run in between.
	/// </summary>
	[Fact]
	public void GunRunHighScoreShowsTheFiveScoresAndBackGoesToMenu() {
		SetHighScores();
		Add<GunRunHighScore>("HighScores");
		Engine.Step();
		Assert.Contains(GUI.drawn, d => d.kind == "Box" && d.text == "YOUR HIGHSCORES\n1.    50\n2.    40\n3.    30\n4.    20\n5.    10");
		Tap(700, 600);
		Assert.Equal("menu", Engine.LevelRequested);
	}

	/// <summary>
	/// After a second the text must start with "Credits" and a newline, with no level requested.
	/// The tap at (850, 600) leads to "menu" within 3 s, by which time the white screen is past 0.7
	/// alpha.
	/// </summary>
	[Fact]
	public void CreditsShowsTheTextAndBackFadesIntoTheMenu() {
		Credits credits = Add<Credits>("Credits");
		credits.textM = Add<TextMesh>("Text");
		credits.whiteScreen = Add<GUITexture>("White");
		Engine.Run(1f);
		Assert.StartsWith("Credits\n", credits.textM.text);
		Assert.Null(Engine.LevelRequested);
		Tap(850, 600);
		Assert.True(Engine.Run(3f, () => Engine.LevelRequested != null));
		Assert.Equal("menu", Engine.LevelRequested);
		Assert.True(credits.whiteScreen.color.a > 0.7f);
	}

	/// <summary>
	/// With soundBol 1 the sound object must be muted and a track from myMusic play at 0.3. The 5 s
	/// run is longer than either clip (2 and 3 s), so isPlaying shows playback continued past the
	/// first clip. Time scale 0.01 must drop the volume to 0.05, and Pipiec to 0.02 at normal time.
	/// </summary>
	[Fact]
	public void MusicControlPlaysRandomTracksFollowsTimeScaleAndPipiecLowersIt() {
		PlayerPrefs.SetInt("soundBol", 1);
		MusicControl music = Music();
		Engine.Step();
		AudioSource track = music.musicObj.audio;
		Assert.Equal(0f, music.soundObj.audio.volume);
		Assert.Contains(track.clip, music.myMusic);
		Assert.Equal(0.3f, track.volume);
		Engine.Run(5f);
		Assert.True(track.isPlaying);
		Time.timeScale = 0.01f;
		Engine.Step();
		Assert.Equal(0.05f, track.volume);
		Time.timeScale = 1;
		music.SendMessage("Pipiec");
		Engine.Step();
		Assert.Equal(0.02f, track.volume);
	}

	/// <summary>
	/// With musicBol 1 the track must stay silent, and the sound volume, set to 0.5 here, must be 1
	/// after a second.
	/// </summary>
	[Fact]
	public void MusicControlStaysSilentWhenTheMusicPrefIsOff() {
		PlayerPrefs.SetInt("musicBol", 1);
		MusicControl music = Music();
		music.soundObj.audio.volume = 0.5f;
		Engine.Run(1f);
		Assert.False(music.musicObj.audio.isPlaying);
		Assert.Equal(1f, music.soundObj.audio.volume);
	}

	[Fact]
	public void TutorialEnablerSlowsTimeShowsItsHintThenRemovesItself() {
		// Each case sets only one of the three flags; the gyro hint is recognised by its texture
		// name and the others by their text. Time must slow below 0.2 within 5 s with the hint
		// drawn, and the component must destroy itself within 4 s. One frame later the hint must
		// no longer be drawn and time must be back at 1.
		foreach (var (kind, hintText) in new[] { (0, "TOUCH HERE TO LEAP \n OVER SMALL OBSTACLES"), (1, "TOUCH HERE TO PERFORM A JUMP"), (2, "gyro") }) {
			Engine.Reset();
			BuildRunner();
			TutorialEnabler hint = Zone<TutorialEnabler>(20);
			hint.enableSmallJump = kind == 0;
			hint.enableBigJump = kind == 1;
			hint.enableGyro = kind == 2;
			hint.gyroTexture = new Texture { name = "gyro" };
			Assert.True(Engine.Run(5f, () => Time.timeScale < 0.2f));
			Assert.Contains(GUI.drawn, d => d.text == hintText || d.texture == hintText);
			Assert.True(Engine.Run(4f, () => !hint));
			Engine.Step();
			Assert.DoesNotContain(GUI.drawn, d => d.text == hintText || d.texture == hintText);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void TutorialEndStopsTheRunnerAndOffersMenuOrPlay() {
		// Reaching the zone must set end. On the next frame the runner must be disabled, time at
		// 0.05 and its audio silent. A tap at (512, 500) then requests "menu", and one at (512,
		// 200) requests "run".
		foreach (var (guiY, level) in new[] { (500f, "menu"), (200f, "run") }) {
			Engine.Reset();
			Runner runner = BuildRunner();
			TutorialEnd end = Zone<TutorialEnd>(20);
			end.whiteScreen = Add<GUITexture>("EndWhite");
			end.player = runner.gameObject;
			Assert.True(Engine.Run(5f, () => end.end));
			Engine.Step();
			Assert.False(runner.enabled);
			Assert.Equal(0.05f, Time.timeScale);
			Assert.Equal(0f, runner.audio.volume);
			Tap(512, guiY);
			Assert.True(Engine.Run(4f, () => Engine.LevelRequested != null));
			Assert.Equal(level, Engine.LevelRequested);
		}
	}

	[Fact]
	public void LedgeTriggerMakesTheRunnerClimbToTheLandPoint() {
		Runner runner = BuildRunner();
		LegdeControl ledge = Zone<LegdeControl>(10);
		ledge.landPoint = new GameObject("Land").transform;
		// The land point is 2 beyond the zone and 3 up. The runner must stop within 3 s, within
		// 0.1 of that point, with the camera's climb clip playing, and regain mainSpeed within 2.5
		// s.
		ledge.landPoint.position = new Vector3(0, 3, 12);
		Assert.True(Engine.Run(3f, () => runner.speed == 0));
		Assert.True(Vector3.Distance(runner.transform.position, ledge.landPoint.position) < 0.1f);
		Assert.True(runner.cameraAnim.animation.IsPlaying("climb"));
		Assert.True(Engine.Run(2.5f, () => runner.speed == runner.mainSpeed));
	}

	[Fact]
	public void TrackGeneratorSpawnsAPieceAtTheSpawnPointAndMovesOn() {
		BuildRunner();
		// The zone starts at (0, 1, 10). Once it has moved, a clone of one of the two pieces must
		// sit exactly at the spawn point's pose, and the generator at (0, -9, 20): 10 further on
		// and 10 lower.
		TrackGenerator generator = Zone<TrackGenerator>(10);
		generator.track1 = new[] { Prefab("PieceA"), Prefab("PieceB") };
		generator.spawnpoint = new GameObject("Spawn").transform;
		generator.spawnpoint.position = new Vector3(0, 0, 60);
		Assert.True(Engine.Run(3f, () => generator.transform.position.z > 10));
		GameObject piece = GameObject.Find("PieceA(Clone)") ?? GameObject.Find("PieceB(Clone)");
		Assert.True(piece.transform.position == generator.spawnpoint.position);
		Assert.True(piece.transform.rotation == generator.spawnpoint.rotation);
		Assert.True(generator.transform.position == new Vector3(0, -9, 20));
	}

	/// <summary>
	/// The old piece is 192 long and centred at z 96, so it covers 0 to 192. The next must be
	/// placed one length on, at 288, and the check zone moved the same 192, from 20 to 212. The old
	/// piece must still exist then and be gone 5.1 s later, and the text must show intscore minus
	/// 1.
	/// </summary>
	[Fact]
	public void TriggercheckSpawnsThePieceAheadRetiresTheOldOneAndShowsTheScore() {
		GameObject player = new GameObject("Player", typeof(CharacterMotor));
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0);
		player.GetComponent<CharacterMotor>().inputMoveDirection = Vector3.forward;
		GameObject piece = Prefab("Piece", typeof(BoxCollider));
		piece.tag = "Track";
		piece.transform.localScale = new Vector3(20, 1, 192);
		GameObject old = (GameObject)Object.Instantiate(piece, new Vector3(0, -0.5f, 96), Quaternion.identity);
		Triggercheck check = Zone<Triggercheck>(20);
		check.track = new[] { piece.transform, piece.transform, piece.transform, piece.transform };
		check.score = Add<GUIText>("Score");
		Assert.True(Engine.Run(5f, () => check.numberoftracks == 2));
		GameObject next = GameObject.FindWithTag("Track");
		Assert.Equal(96f + 192f, next.transform.position.z);
		Assert.Equal(20f + 192f, check.transform.position.z);
		Assert.True(old);
		Engine.Run(5.1f);
		Assert.False(old);
		Assert.Same(next.transform, check.postransform);
		Assert.Equal("Score : " + (check.intscore - 1), check.score.text);
		Assert.True(check.intscore > 7);
	}

	/// <summary>
	/// The first touch at (500, 300) is off the button and must change nothing. Each press on the
	/// button, held and then released, swaps which camera is enabled; the second press swaps back.
	/// </summary>
	[Fact]
	public void CameraSwitchTapSwapsTheCameras() {
		CameraSwitch cameras = Add<CameraSwitch>("Switch");
		cameras.camera1 = Add<Camera>("Camera1");
		cameras.camera2 = Add<Camera>("Camera2");
		cameras.camera2.enabled = false;
		cameras.CamswitchButton = Button(0);
		Input.AddTouch(new Vector2(500, 300));
		Engine.Step();
		Assert.True(cameras.camera1.enabled);
		foreach (bool back in new[] { false, true }) {
			int id = Input.AddTouch(new Vector2(50, 50));
			Engine.Run(0.05f);	// held for three frames
			Input.EndTouch(id);
			Engine.Run(0.5f);
			Assert.Equal(back, cameras.camera1.enabled);
			Assert.Equal(!back, cameras.camera2.enabled);
		}
	}

	[Fact]
	public void ApButtonsLoadLevelsThreeFourAndOne() {
		ap levels = Add<ap>("Levels");
		levels.levelOne = Button(0);
		levels.levelTwo = Button(200);
		levels.back = Button(400);
		Engine.Step();
		// Buttons at x 0, 200 and 400 are touched at 50, 250 and 450. Each must request its level,
		// 3, 4 or 1, on the very frame of the touch. The touch is ended and 0.1 s run before the
		// next button is touched.
		foreach (var (x, level) in new[] { (50f, 3), (250f, 4), (450f, 1) }) {
			int id = Input.AddTouch(new Vector2(x, 50));
			Engine.Step();
			Assert.Equal(level, Engine.LevelRequested);
			Input.EndTouch(id);
			Engine.Run(0.1f);
		}
	}

	static float Peak(Runner runner, float seconds) {
		float top = float.NegativeInfinity;
		// The condition always returns false, so the run lasts the whole span while recording the
		// highest y reached.
		Engine.Run(seconds, () => { top = System.Math.Max(top, runner.transform.position.y); return false; });
		return top;
	}
	static float Alpha(Transform plane) { return plane.renderer.material.color.a; }
	/// <summary>
	/// For i from 1 to 5, 60 - 10i gives 50, 40, 30, 20, 10, the scores the display tests expect.
	/// </summary>
	static void SetHighScores() { for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt("HighScore" + i, 60 - 10 * i); }
	/// <summary>
	/// A trigger 20 wide, 4 tall and 1 deep, centred at height 1 and the given z; the script under
	/// test is added to it and returned.
	/// </summary>
	static T Zone<T>(float z) where T : Component {
		GameObject zone = new GameObject("Zone", typeof(BoxCollider));
		zone.collider.isTrigger = true;
		zone.transform.position = new Vector3(0, 1, z);
		zone.transform.localScale = new Vector3(20, 4, 1);
		return zone.AddComponent<T>();
	}
	// The menu after wait seconds; the default 3 s lets its white screen fade out.
	static GunRunMenu Menu(float wait = 3f) {
		GunRunMenu menu = Add<GunRunMenu>("Menu");
		// The menu gets its own AudioSource and a separate music object, so the options test can
		// check both volumes.
		menu.gameObject.AddComponent<AudioSource>();
		menu.whiteScreen = Add<GUITexture>("White");
		menu.onlineScoreText = Add<GUIText>("Online");
		menu.onlineMesh = Add<TextMesh>("OnlineMesh");
		menu.localMesh = Add<TextMesh>("LocalMesh");
		menu.startMesh = Add<TextMesh>("StartMesh");
		menu.loadingGUI = Add<GUITexture>("Loading");
		menu.musicComponent = new GameObject("Music", typeof(AudioSource));
		Engine.Run(wait);
		return menu;
	}
	static MusicControl Music() {
		MusicControl music = Add<MusicControl>("Music");
		// musicObj is the component's own object, which gets its AudioSource on the next line;
		// soundObj is a separate object with its own source.
		music.musicObj = music.gameObject;
		music.gameObject.AddComponent<AudioSource>();
		music.soundObj = new GameObject("Sound", typeof(AudioSource));
		music.myMusic = new[] { new AudioClip { length = 2 }, new AudioClip { length = 3 } };
		return music;
	}
}
