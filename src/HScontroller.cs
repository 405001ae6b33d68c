/*
 * Posts a name and score to a web high score script and fetches the global list for display.
 * GetNick and GetScr store the two strings, SendToIntermet posts them with an MD5 hash attached,
 * and getScores writes the downloaded text into this object's GUIText. Half a second after start,
 * both URLs are rebuilt from the website string in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HScontroller : MonoBehaviour {
	
	// This is a secret code. It must be set to EXACTLY the same value
	// in our PHP script.
	
	private string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server
	public string addScoreUrl ="http://localhost/unity_test/addscore.php?"; // be sure to add a ? to your url
	public string highscoreUrl= "http://localhost/unity_test/display.php";
	
	// server variables
	public WWW hs_get;
	public WWW hs_post;
	
	// local variables
	public string a = "";
	public string b = "";
	private string name = "";
	private string score = "";
	private string nick = "";
	private string scr = "";
	private bool canPost;
	
	public IEnumerator Start () {
				
		yield return new WaitForSeconds(0.5f);
		// Until this runs, the URLs keep their inspector values.
		addScoreUrl = PlayerPrefs.GetString("website") + "addscore.php?"; 
		highscoreUrl = PlayerPrefs.GetString("website") + "display.php"; 
	}
	
	
	public void GetNick( string nick){	
		a = nick;
	}
	
	public void GetScr( string scr){	
		b = scr;
	}
	
	public void SendToIntermet(){	

		// Sends whatever GetNick and GetScr last stored; both start empty.
		StartCoroutine(postScore(a, b));


	}
	
	public IEnumerator Refresh(){ 

		// Waits for the last post so the fetched list includes it; if nothing was posted, hs_post
		// is null and this waits one frame.
		yield return hs_post; // Wait until the download is done

		 StartCoroutine(getScores());
	}
		
	
	// remember to use StartCoroutine when calling this function!
	public IEnumerator postScore ( string name,   string score) {       
		// This sends the name and score to the server side php script.
		// Supply it with a string representing the players name and the players score.
		string hash = Md5.Md5Sum(name + score + secretKey);
		
		// Only the name is URL-escaped; the score is sent as given.
		string highscore_url = addScoreUrl + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash;
		
		// Post the URL to the site and create a download object to get the result.
		hs_post = new WWW(highscore_url);	
			yield return hs_post; // Wait until the download is done	
			canPost = true;

		if(!string.IsNullOrEmpty(hs_post.error)) {
			print("There was an error posting the high score: " + hs_post.error);

		}	


	} 
	
	// Get the scores from the server to display in a GUIText.
	// remember to use StartCoroutine when calling this function!
	public IEnumerator getScores () {  
		gameObject.guiText.text = "CONNECTING...";

		hs_get = new WWW(highscoreUrl);	
			yield return hs_get; // Wait until the download is done
		// On error the text stays at CONNECTING... and the error is only printed.
		if(!string.IsNullOrEmpty(hs_get.error)) {
			print("There was an error getting the high score: " + hs_get.error);
		}
		else {
			gameObject.guiText.text = "Global highscores" + " \n" + " \n" + hs_get.text; // this is a GUIText that will display the scores in game.
		}	

	}
}
