/*
 * Reads saved on/off preferences and sets the sound volume once, then each frame keeps a random
 * track playing and sets music volume by time scale and end state.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {

	public AudioClip[] myMusic;
	public bool soundOn;
	public bool musicOn;
	public GameObject musicObj;
	public GameObject soundObj;
	
	public GUITexture whiteScreen;
	public bool end=false;
	
	public float volume = 0.3f;
	public void  Start (){
		// A stored 1 means off; anything else, including 0 for a missing key, means on.
		int music = PlayerPrefs.GetInt("musicBol");
		int sound = PlayerPrefs.GetInt("soundBol");
		if(sound==1){
			soundOn = false;
		}else{
			soundOn = true;
		}
		if(music==1){
			musicOn = false;
		}else{
			musicOn = true;
		}
	
		
		if(soundOn){
			soundObj.audio.volume=1;
		}else{
			soundObj.audio.volume=0;
		}
	
	}
	
	public void Update(){
	
	
		if(musicOn){
			if(musicObj.audio.isPlaying==false){
				
				playRandomMusic();
			}
		}
		if(Time.timeScale<.05f)
			musicObj.audio.volume=.05f;
			
		if(Time.timeScale>.06f&&musicOn)
		musicObj.audio.volume=volume;
		
			// Applied last, so end overrides the volumes above.
			if(end==true){
				musicObj.audio.volume=.02f;
				
			}
	}
	
	
	public void playRandomMusic(){
		musicObj.audio.clip = myMusic[Random.Range(0,myMusic.Length)];
		musicObj.audio.Play();
	}
	
	public void Pipiec(){
		end=true;
	}
	
	
}
