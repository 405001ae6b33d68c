/*
 * When the player enters the trigger, the white overlay starts clear and fades in, and the score
 * object is told the game is over.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public GUITexture whiteScreen;
	public float fadeSpeed = 0.1f;
	public float after = 0.2f;  
	public int times;
	public GameObject scoreObj; 
	
	void OnTriggerEnter ( Collider other  ) {
		if(other.CompareTag("Player")) {
			Color startColor = whiteScreen.color;
			startColor.a = 0;
			whiteScreen.color = startColor;
			InvokeRepeating("FadeOut", 0 , after);
			
			scoreObj.SendMessage("GameOver");
		}
	}	
	
	void FadeOut(){
		Color fadeColor = whiteScreen.color;
		// With fadeSpeed 0.1, alpha passes 0.98 on the tenth call, at about 1.8 seconds when after
		// is 0.2.
		fadeColor.a = whiteScreen.color.a + fadeSpeed;
		whiteScreen.color = fadeColor;
		
		if( whiteScreen.color.a > 0.98f ){
			
			Application.LoadLevel("setScoreOnl");
		} 
	}
}
