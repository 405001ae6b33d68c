/*
 * Runs each test against a ScoreServer on a loopback port and drives the game's score scripts
 * through real HTTP. The tests cover posting hashed scores, fetching the list best first, reading
 * the site address from a downloaded file, and the game-over and menu screens that show the list.
 * Replies arrive in real time, so the tests poll with Wait, stepping frames until a condition
 * holds.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Each test runs the score server replacement on a free loopback port and points the game at it.
public class OnlineScoreTests : SceneTest, IDisposable {
	const string Key = "YOUR_SECRET_KEY"; // HScontroller's secretKey
	readonly ScoreServer server = new ScoreServer();
	readonly string site;

	/// <summary>
	/// Binding a listener to port 0 makes the system pick a free port. The listener is stopped so
	/// ScoreServer can take that port, and site becomes the base of every URL.
	/// </summary>
	public OnlineScoreTests() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Start(port, Key);
		site = "http://127.0.0.1:" + port + "/";
	}

	/// <summary>
	/// xUnit makes a new instance per test and calls Dispose after it, so each test has its own
	/// server.
	/// </summary>
	public void Dispose() { server.Stop(); }

	// HTTP answers come in real time: step frames with short sleeps until stop() holds.
	static bool Wait(Func<bool> stop) {
		// Up to 500 rounds of one frame and a 10 ms sleep, about five seconds. It then returns
		// false, so the calling Assert.True fails rather than hangs.
		for (int i = 0; i < 500; i++) {
			Engine.Step();
			if (stop()) return true;
			Thread.Sleep(10);
		}
		return false;
	}


	WWW Get(string name, int score, string key) {
		// The hash covers name, score and key run together unescaped, e.g. Eve, 999 and the key;
		// only the name is escaped in the URL.
		WWW www = new WWW(site + "addscore.php?name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + Md5.Md5Sum(name + score + key));
		Assert.True(Wait(() => www.isDone));
		return www;
	}

	// An HScontroller on a GUIText, once its Start has read PlayerPrefs "website".
	HScontroller Scores() {
		// The address is stored before the component is added, so Start already finds it.
		PlayerPrefs.SetString("website", site);
		HScontroller scores = Add<GUIText>("Scores").gameObject.AddComponent<HScontroller>();
		Engine.Run(0.6f);
		return scores;
	}

	[Fact]
	public void GetInfoFromWebStoresTheSiteItDownloads() {
		Add<GetInfoFromWeb>("Info").url = site + "website.txt";
		Assert.True(Wait(() => PlayerPrefs.GetString("website") != ""));
		Assert.Equal(site, PlayerPrefs.GetString("website"));
	}

	[Fact]
	public void HScontrollerPostsHashedScoresAndShowsTheListBestFirst() {
		HScontroller scores = Scores();
		// A name with trailing spaces and a colon is posted as given and comes back unchanged.
		foreach ((string name, string score) in new[] { ("Ann   :", "120"), ("Bob", "300") }) {
			scores.SendMessage("GetNick", name);
			scores.SendMessage("GetScr", score);
			scores.SendMessage("SendToIntermet");
			Assert.True(Wait(() => scores.hs_post.isDone));
			Assert.Null(scores.hs_post.error);
		}
		// A hash made with another key is refused with 403 Forbidden, so the 999 never enters the
		// list.
		Assert.Equal("403 Forbidden", Get("Eve", 999, "not the key").error);
		scores.SendMessage("getScores");
		// CONNECTING... appears as soon as the fetch starts and stays until a reply arrives; then
		// Bob's 300 is listed above Ann's 120.
		Assert.Equal("CONNECTING...", scores.guiText.text);
		Assert.True(Wait(() => scores.guiText.text != "CONNECTING..."));
		Assert.Equal("Global highscores \n \nBob 300\nAnn   : 120\n", scores.guiText.text);
	}

	[Fact]
	public void AnUnreachableSiteLeavesConnectingShown() {
		HScontroller scores = Scores();
		server.Stop();
		scores.SendMessage("getScores");
		Assert.True(Wait(() => scores.hs_get.isDone));
		// After the failed request, one more frame lets the script handle the error. That leaves
		// CONNECTING... on screen and logs nothing.
		Engine.Step();
		Assert.NotNull(scores.hs_get.error);
		Assert.Equal("CONNECTING...", scores.guiText.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameOverPostsTheEnteredNameAndShowsTheOnlineList() {
		Assert.Null(Get("Bob", 300, Key).error);
		PlayerPrefs.SetInt("LastScore", 120);
		HScontroller scores = Scores();
		SetOnlineScore over = Add<SetOnlineScore>("GameOver");
		over.gameObject.AddComponent<AudioSource>();
		over.whiteScreen = Add<GUITexture>("White");
		over.scoreText = Add<TextMesh>("ScoreText");
		over.nameMesh = Add<TextMesh>("NameText");
		over.highMesh = Add<TextMesh>("HighText");
		over.ScoreObj = scores.guiText;
		MusicControl music = Add<MusicControl>("Music");
		music.musicObj = music.soundObj = music.gameObject.AddComponent<AudioSource>().gameObject;
		music.myMusic = new[] { new AudioClip { length = 60 } };
		over.musicObj = music.gameObject;
		Engine.Step();
		Assert.Equal("GAME OVER!  \n \nSCORE: 120", over.scoreText.text);
		Click(175, 576); // Post
		// Six backspaces and then a name longer than the field: only the first six letters are
		// kept.
		Input.inputString = "\b\b\b\b\b\bAnnabelle";
		Engine.Run(0.1f);
		Assert.Equal("Name  :  Annabe", over.nameMesh.text);
		Click(838, 576); // Send
		Assert.True(Wait(() => over.highMesh.text.StartsWith("Global")));
		// The posted entry shows up as those six letters followed by three spaces and a colon, the
		// same form the earlier test posted by hand.
		Assert.Equal("Global highscores \n \nBob 300\nAnnabe   : 120\n", over.highMesh.text);
		Click(516, 576); // Play again
		// Play again ends in a request for the level run within 2 s.
		Assert.True(Engine.Run(2, () => Engine.LevelRequested != null));
		Assert.Equal("run", Engine.LevelRequested);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuWorldScoresButtonShowsTheOnlineList() {
		Assert.Null(Get("Ann", 120, Key).error);
		HScontroller scores = Scores();
		GunRunMenu menu = Add<GunRunMenu>("Menu");
		menu.gameObject.AddComponent<AudioSource>();
		menu.whiteScreen = Add<GUITexture>("White");
		menu.onlineScoreText = scores.guiText;
		menu.onlineMesh = Add<TextMesh>("Online");
		menu.localMesh = Add<TextMesh>("Local");
		menu.startMesh = Add<TextMesh>("Start");
		menu.loadingGUI = Add<GUITexture>("Loading");
		menu.musicComponent = Add<AudioSource>("Music").gameObject;
		Engine.Step();
		Click(500, 700); // the whole-screen start button
		Click(136, 285); // scores
		Click(507, 270); // world scores
		Assert.True(Wait(() => menu.onlineMesh.text.StartsWith("Global")));
		Assert.Equal("Global highscores \n \nAnn 120\n", menu.onlineMesh.text);
		Assert.True(menu.onlineMesh.gameObject.active);
	}
}
