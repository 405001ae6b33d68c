/*
 * Runs the title menu as a set of bool flags that OnGUI checks every frame. A full-screen tap
 * clears start and shows the main column. Its buttons open the options or scores row, the exit
 * confirmation, or the local and online score screens. A white GUITexture overlay drives the
 * fades: Awake makes it opaque, Start's repeating Nubaltejimas fades it out, and each Baltejimas
 * variant fades it back in before loading a scene or quitting. Update keeps the sound and music
 * flags, the PlayerPrefs keys soundBol and musicBol, and both audio volumes in step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GunRunMenu : MonoBehaviour {

	public GUISkin style;
	public GUISkin style1;

	public Texture runButton;
	public Texture exitButton;
	public Texture scoresButton;
	public Texture optionButton;

	public Texture soundOnButton;
	public Texture soundOffButton;

	public Texture musicOnButton;
	public Texture musicOffButton;

	public Texture infoButton;

	public Texture localScrButton;
	public Texture worldScrButton;

	public Texture areYouSure;

	public Texture yesButton;
	public Texture noButton;

	public Texture fonas;

	public Texture backButton;

	public Texture tutorial;

	public GUITexture whiteScreen;

	public GUIText onlineScoreText;

	public TextMesh onlineMesh;

	public TextMesh localMesh;
	public TextMesh startMesh;

	public GUITexture loadingGUI;

	public GameObject musicComponent;

	public GameObject adds;

	private int highScore1;
	private int highScore2;
	private int highScore3;
	private int highScore4;
	private int highScore5;

	private bool optionsBol = false;
	private bool scoresBol = false;

	/// <summary>
	/// Screen size read once in Awake; every Rect in OnGUI is a fraction of these, so the layout
	/// does not follow a later resolution change.
	/// </summary>
	private float x;
	private float y;
	private Texture soundTex;
	private Texture musicTex;

	public bool soundOn = true;
	public bool musicOn = true;

	private bool meniuOn = false;

	private bool exitMenuOn = false;
	private bool localScores = false;
	private bool onlineScores = false;

	private bool start = true;

	/// <summary>
	/// Score list shown on the local scores screen, built once in Awake from the five saved high
	/// scores.
	/// </summary>
	private string text;

	private bool darBaltas = true;

	private int sound;
	private int music;

	/// <summary>
	/// True until Run is pressed. While true, Update reloads the sound settings from PlayerPrefs;
	/// afterwards it only fades the music along with the overlay.
	/// </summary>
	private bool canCntSnd = true;

	public IEnumerator Start () {

		// Lowers the overlay alpha by 0.02 every 0.05 s, so from the 1 set in Awake it takes about
		// 50 calls, roughly 2.5 s, to clear.
		InvokeRepeating("Nubaltejimas", 0, 0.05f);
		yield return new WaitForSeconds(1);
		// The banner object is looked up one second after start; Run and the tutorial button
		// destroy it.
		adds = GameObject.Find("_AdBannerObserver");
	}
	
	public void Awake () {
		this.x = Screen.width;
		this.y = Screen.height;

		Color screenColor = whiteScreen.color;
		screenColor.a = 1;
		whiteScreen.color = screenColor;

		onlineScoreText.enabled = false;

		startMesh.gameObject.SetActiveRecursively (true);
		onlineMesh.gameObject.SetActiveRecursively (false);
		localMesh.gameObject.SetActiveRecursively (false);


		highScore1 = PlayerPrefs.GetInt("HighScore1");
		highScore2 = PlayerPrefs.GetInt("HighScore2");
		highScore3 = PlayerPrefs.GetInt("HighScore3");
		highScore4 = PlayerPrefs.GetInt("HighScore4");
		highScore5 = PlayerPrefs.GetInt("HighScore5");

		text = "YOUR HIGHSCORES" + "\n" + "\t1.\t\t\t\t" + highScore1 + "\n" + "\t2.\t\t\t\t" + highScore2 + "\n" + "\t3.\t\t\t\t" + highScore3 + "\n" + "\t4.\t\t\t\t" + highScore4 + "\n" + "\t5.\t\t\t\t" + highScore5;

		loadingGUI.gameObject.SetActiveRecursively (false);
	}


	public void OnGUI(){

		GUI.skin = style;

		Color guiColor = GUI.color;
		// Controls fade opposite to the overlay at double rate: overlay alpha 0.5 gives GUI alpha
		// 0, 0.25 gives 0.5, and 0 gives full opacity.
		guiColor.a = 1 - 2 * whiteScreen.color.a;
		GUI.color = guiColor;

		if (start){
			// An empty button covering the whole screen, so a tap anywhere leaves the start
			// screen.
			if(GUI.Button(new Rect (0, 0, x, y), "")) { //start 
			audio.Play();
			start = false;
			startMesh.gameObject.SetActiveRecursively (false);
			meniuOn = true;
			}
		}

		if (meniuOn){

			// Buttons stack down the left edge, each x/3.75 wide and y/3.125 tall; at 1280x720
			// that is about 341 by 230 px, with tops at -30, 152, 335 and 517.
			if(GUI.Button(new Rect (0, -y/24, x/3.75f, y/3.125f), runButton)) { //play 
				Destroy (adds);
				Debug.Log("Run");
				audio.Play();
				optionsBol = false;
				// With canCntSnd cleared, Update stops reapplying saved volumes and instead lowers
				// the music as the overlay whitens.
				canCntSnd = false;
				scoresBol = false;
				loadingGUI.gameObject.SetActiveRecursively (true);
			
				// The fade-out is cancelled before the fade-in starts so the two repeats do not
				// both change the alpha.
				CancelInvoke("Nubaltejimas");
				InvokeRepeating("Baltejimas", 0, 0.05f);
			}

			if(GUI.Button(new Rect (0, y/3.125f-y/15-y/24, x/3.75f, y/3.125f), scoresButton)) { //scores
				Debug.Log("HighScores");
				audio.Play();
				optionsBol = false;

				scoresBol = ! scoresBol;
			}

			if(GUI.Button(new Rect (0, 2*(y/3.125f)-y/7.5f-y/24, x/3.75f, y/3.125f), optionButton)) { //options
				Debug.Log("Options");
				audio.Play();
				optionsBol = ! optionsBol;

				scoresBol = false;
			}
			

			// Escape also opens the confirmation, but only while the main column is being drawn.
			if(GUI.Button(new Rect (0, 3*(y/3.125f)-y/5-y/24, x/3.75f, y/3.125f), exitButton) || Input.GetKey ( KeyCode.Escape)) { //exit
				Debug.Log("Exit");
				audio.Play();

				scoresBol = false;
				optionsBol = false;

				exitMenuOn = true;
			}
		}

		// The options share one row of square buttons, each x/9 wide. The sound and music icons
		// come from soundTex and musicTex, which Update sets only while this row is open.
		if (optionsBol){
			if(GUI.Button(new Rect (x/5*1.5f, 2*(y/3.125f)-y/9, x/9, x/9), soundTex)) {
				// Only the flag flips here; Update saves it to PlayerPrefs and applies the volume.
				soundOn = ! soundOn;
				audio.Play();
			}
			
			if(GUI.Button(new Rect (x/5*2.2f, 2*(y/3.125f)-y/9, x/9, x/9), musicTex)) {
				musicOn = ! musicOn;
				audio.Play();
			}


			if(GUI.Button(new Rect (x/5*3.6f, 2*(y/3.125f)-y/9, x/9, x/9), infoButton)) { //moreInfo
				audio.Play();
				CancelInvoke("Nubaltejimas");
				InvokeRepeating("Baltejimas4", 0, 0.05f);
			}

			
			if(GUI.Button(new Rect (x/5*2.9f, 2*(y/3.125f)-y/9, x/9, x/9), tutorial)) { //tutorial
				Destroy (adds);
				audio.Play();
				CancelInvoke("Nubaltejimas");
				InvokeRepeating("Baltejimas3", 0, 0.05f);

			}
		}

		if (scoresBol){
			if(GUI.Button(new Rect (x/5*1.5f, y/3.125f-y/24, x/9, x/9), localScrButton)) {
				localScores = true;
				scoresBol = false;
				audio.Play();
			}
			
			if(GUI.Button(new Rect (x/5*2.2f, y/3.125f-y/24, x/9, x/9), worldScrButton)) {
				audio.Play();

				onlineScores = true;
				scoresBol = false;

				// Asks the object holding onlineScoreText to run getScores. The online screen
				// below copies that GUIText's text every frame, so the list appears once it
				// arrives.
				onlineScoreText.SendMessage("getScores");
			}
		}


		if (exitMenuOn){
			// The confirmation hides the main column. No brings it back; Yes starts the fade that
			// ends in Application.Quit.
			meniuOn = false;

			GUI.Box (new Rect (x/2-x/6.4f, y/2-y/7.68f, x/3.2f, y/3.84f), areYouSure);

			if(GUI.Button(new Rect (x/2-x/7.5f, y/1.55f, x/9, x/9), yesButton)) { //yes
				audio.Play();
				exitMenuOn = false;
				CancelInvoke("Nubaltejimas");
				InvokeRepeating("Baltejimas2", 0, 0.05f);
			}
			
			
			if(GUI.Button(new Rect (x/2+x/7.5f-x/9, y/1.55f, x/9, x/9), noButton)) { //no
				audio.Play();
				Debug.Log("noj");
				exitMenuOn = false;
				meniuOn = true;
			}
		}

		if (localScores){
			meniuOn = false;
	

			GUI.skin = style1;

			// Font size follows screen height: 720 px gives 60.
			GUI.skin.box.fontSize = (int)(y/12);

			localMesh.gameObject.SetActiveRecursively (true);
			localMesh.text = text;


			if(GUI.Button(new Rect (x/2, y/2+y/6, x/5, y/4.1666f), backButton)) { 
				audio.Play();
				meniuOn = true;
				localScores = false;

				localMesh.gameObject.SetActiveRecursively (false);
			}
		}

		if (onlineScores){
			meniuOn = false;
			

			GUI.skin = style1;

			GUI.skin.box.fontSize = (int)(y/12.3f);


			onlineMesh.gameObject.SetActiveRecursively (true);
			onlineMesh.text = onlineScoreText.text;


			if(GUI.Button(new Rect (x/2, y/2+y/6, x/5, y/4.1666f), backButton)) { 
				audio.Play();
				meniuOn = true;
				onlineScores = false;

				onlineMesh.gameObject.SetActiveRecursively (false);
			}
		}
	}

	public void Update () {

		if(optionsBol){
			if (soundOn){
				soundTex = soundOnButton;
				// Saved as 0 for on and 1 for off, the mapping the canCntSnd block reads back.
				// This block runs first, so a flag toggled in OnGUI is stored before the same
				// frame reloads it.
				PlayerPrefs.SetInt("soundBol", 0);
			}else{
				soundTex = soundOffButton;
				PlayerPrefs.SetInt("soundBol", 1);
			}


			if (musicOn){
				musicTex = musicOnButton;
				PlayerPrefs.SetInt("musicBol", 0);
			}else{
				musicTex = musicOffButton;
				PlayerPrefs.SetInt("musicBol", 1);
			}
		}

		if (canCntSnd){

			sound = PlayerPrefs.GetInt("soundBol");
			if (sound == 1) soundOn = false;
			else soundOn = true;

			music = PlayerPrefs.GetInt("musicBol");
			if (music == 1) musicOn = false;
			else musicOn = true;

			// Sound effects play through this object's AudioSource at full volume; music plays
			// from musicComponent at 0.4.
			if (soundOn) audio.volume = 1;
			else audio.volume = 0;

			if (musicOn) musicComponent.audio.volume = 0.4f;
			else musicComponent.audio.volume = 0;

		}

		// After Run, music volume falls as the overlay alpha rises: alpha 0.1 gives 0.3, and from
		// alpha 0.4 the value is zero or below.
		if (!canCntSnd) musicComponent.audio.volume = 0.4f - whiteScreen.color.a;

	}

	public void Nubaltejimas(){
		// darBaltas stops the decrement once alpha is under 0.02, but the repeat keeps running
		// until a fade-in cancels it.
		if (darBaltas){
			Color screenColor = whiteScreen.color;
			screenColor.a -= 0.02f;
			whiteScreen.color = screenColor;
		}
		if (whiteScreen.color.a < 0.02f) darBaltas = false;		
	}

	public void Baltejimas(){
		Color screenColor = whiteScreen.color;
		screenColor.a += 0.02f;
		whiteScreen.color = screenColor;
		// Starting from a clear overlay, about 50 calls pass before alpha exceeds 0.98. The first
		// time through, while tut is still 0, it sets tut to 1 and opens the tutorial instead of
		// run.
		if (whiteScreen.color.a > 0.98f) if(PlayerPrefs.GetInt("tut") == 0) {PlayerPrefs.SetInt("tut", 1); Application.LoadLevel("tutorial");}else Application.LoadLevel("run");		
	}

	public void Baltejimas2(){	
		Color screenColor = whiteScreen.color;
		screenColor.a += 0.02f;
		whiteScreen.color = screenColor;
		// The quit, tutorial and credits fades stop at 0.7, about 36 calls from a clear overlay,
		// sooner than the Run fade.
		if (whiteScreen.color.a > 0.7f){

			Application.Quit();
			print("byebye");
		}					
	}

	public void Baltejimas3(){	
		Color screenColor = whiteScreen.color;
		screenColor.a += 0.02f;
		whiteScreen.color = screenColor;
		if (whiteScreen.color.a > 0.7f) Application.LoadLevel("tutorial");		
	}

	public void Baltejimas4(){	
		Color screenColor = whiteScreen.color;
		screenColor.a += 0.02f;
		whiteScreen.color = screenColor;
		if (whiteScreen.color.a > 0.7f) Application.LoadLevel("credits");		
	}

}
