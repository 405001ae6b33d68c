/*
 * Keeps the running score for one run and, when GameOver is called, files it into a five-slot high
 * score table in PlayerPrefs. A 0.2 s repeat adds points from the player's current Runner speed
 * times a multiplier that grows by one every 10 s. Update shows the total on a TextMesh sized to
 * the screen width.
 */
using UnityEngine;

[System.Serializable]
public class GunRunScore : MonoBehaviour {
	
	public int score = 0;

	public GameObject Player;
	public int speed = 10;
	public int multiplayer = 1;

	public int highScore1;
	public int highScore2;
	public int highScore3;
	public int highScore4;
	public int highScore5;
	public int lastScore;

	public TextMesh scoreText;

	private bool isNotEnd = true;
	private float raides = 0.5f;

	public void Start () {

		InvokeRepeating("Scoras", 0, 0.2f);

		// Text size grows with screen width: 1300 px gives 0.5.
		raides = Screen.width*1.0f/2600 ;

		highScore1 = PlayerPrefs.GetInt("HighScore1");
		highScore2 = PlayerPrefs.GetInt("HighScore2");
		highScore3 = PlayerPrefs.GetInt("HighScore3");
		highScore4 = PlayerPrefs.GetInt("HighScore4");
		highScore5 = PlayerPrefs.GetInt("HighScore5");
		lastScore = PlayerPrefs.GetInt("LastScore");

		// The first call runs at once, so the multiplier becomes 2 almost immediately and 3 ten
		// seconds later.
		InvokeRepeating("Multiplayer", 0, 10);
	}
	
	public void Update () {

		speed = (int)Player.GetComponent<Runner>().speedNow;

		scoreText.text = "SCORE : " + score;
		scoreText.characterSize = raides; 
	}


	public void Scoras(){
		// Integer division: speed 23 adds 4 per tick, times the multiplier, and speeds below 5 add
		// nothing. isNotEnd freezes the score after GameOver.
		if (isNotEnd) score += (speed/5)*multiplayer ;
	}

	public void Doubler(){
		score *= 2;
	}

	public void Multiplayer(){
		multiplayer++;
	}

	public void GameOver(){
		isNotEnd = false;

		HighScoreReg();
	}

	public void HighScoreReg(){

		//highscore'u registracija
		PlayerPrefs.SetInt("LastScore", score);

		// The old slot values are read before any writes so they can still be shifted down after
		// the prefs start changing.
		int highScore1R = PlayerPrefs.GetInt("HighScore1");
		int highScore2R = PlayerPrefs.GetInt("HighScore2");
		int highScore3R = PlayerPrefs.GetInt("HighScore3");
		int highScore4R = PlayerPrefs.GetInt("HighScore4");
		int highScore5R = PlayerPrefs.GetInt("HighScore5");

		// Only one branch can fire, because each later test needs the score to be below the slot
		// just written. With 50, 40, 30, 20, 10 and a score of 35, the third branch gives 50, 40,
		// 35, 30, 20. A tie goes above the equal entry, a score below slot 5 changes nothing, and
		// unset slots read as 0.
		if (score >= PlayerPrefs.GetInt("HighScore1")){
			PlayerPrefs.SetInt("HighScore2", highScore1R);
			PlayerPrefs.SetInt("HighScore3", highScore2R);
			PlayerPrefs.SetInt("HighScore4", highScore3R);
			PlayerPrefs.SetInt("HighScore5", highScore4R);

			PlayerPrefs.SetInt("HighScore1", score);
		}
		if (score < PlayerPrefs.GetInt("HighScore1") && score >= PlayerPrefs.GetInt("HighScore2")){
			PlayerPrefs.SetInt("HighScore3", highScore2R);
			PlayerPrefs.SetInt("HighScore4", highScore3R);
			PlayerPrefs.SetInt("HighScore5", highScore4R);

			PlayerPrefs.SetInt("HighScore2", score);
		}
		if (score < PlayerPrefs.GetInt("HighScore2") && score >= PlayerPrefs.GetInt("HighScore3")){
			PlayerPrefs.SetInt("HighScore4", highScore3R);
			PlayerPrefs.SetInt("HighScore5", highScore4R);
			
			PlayerPrefs.SetInt("HighScore3", score);
		}
		if (score < PlayerPrefs.GetInt("HighScore3") && score >= PlayerPrefs.GetInt("HighScore4")){
			PlayerPrefs.SetInt("HighScore5", highScore4R);

			PlayerPrefs.SetInt("HighScore4", score);
		}
		if (score < PlayerPrefs.GetInt("HighScore4") && score >= PlayerPrefs.GetInt("HighScore5")){

			PlayerPrefs.SetInt("HighScore5", score);
		}
	}
}
