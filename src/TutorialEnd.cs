/*
 * Ends the tutorial when the player enters this trigger by slowing time and showing menu and
 * replay buttons. Choosing a button fades a white overlay in by repeated calls and then loads the
 * chosen scene. The overlay starts transparent and the screen size is cached in Start.
 */
using UnityEngine;

[System.Serializable]

public class TutorialEnd : MonoBehaviour {
	
	public GUITexture whiteScreen;
	public bool end;
	
	float a = 3;					//variable1 used to set x - optionbutton size
	float b = 3.125f; 			//variable2 used to set y - optionbutton size
	float z = 24;			//variable3 used to set space between optionbuttons
	float x;						//x screen size
	float y;						//y screen size
	
	public Texture playBut;
	public Texture menuBut;
	
	public GUISkin style;
	
	public GameObject player;
	
    public virtual void Start() {
		
        Color c = whiteScreen.color;
        c.a = 0;
        whiteScreen.color = c;
		
		x = Screen.width;		//get the screen size
		y = Screen.height;
	}
	
    public virtual void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player")) {
			Time.timeScale = 0.2f;
			end = true;	
		}
	}
	
	// optionbuttons functions
	
    public virtual void Baltejimas() {
        Color c = whiteScreen.color;
        // From 0, each call adds 0.02, so the scene loads after about 50 calls, about 2.5 s at the
        // 0.05 s repeat rate.
        c.a += 0.02f;
        whiteScreen.color = c;
        if(whiteScreen.color.a > 0.98f)
			Application.LoadLevel("run");
	}

    public virtual void Baltejimas2() {
        Color c = whiteScreen.color;
        c.a += 0.02f;
        whiteScreen.color = c;
        if(whiteScreen.color.a > 0.98f)
			Application.LoadLevel("menu");
	}
	
    public virtual void OnGUI() {
			
		GUI.skin = style;	
		
		GUI.depth = 3;	
		
		if(end) {
			
			Time.timeScale = 0.05f;
                    (player.GetComponent(typeof(Runner)) as Runner).enabled = false;
                    player.audio.volume = 0;
                    // With b = 3.125 and z = 24 on an 800-high screen, each button is 256 tall,
                    // with the menu button at about 351 and the play button at about 159.
                    if(GUI.Button (new Rect (x/2 - x/(2*a),2*(y/b) - y/(2*b) - y/z,x/a,y/b),menuBut)) {			
                        InvokeRepeating("Baltejimas2",0,0.05f);
                        print("bam");
                        // Normal speed keeps the fade from being slowed, and clearing end stops
                        // the buttons from being drawn again.
                        Time.timeScale = 1;
						end = false;
					}

                    if(GUI.Button (new Rect (x/2 - x/(2*a),y/b - y/(4*b) - y/z,x/a,y/b), playBut)) {
                        InvokeRepeating("Baltejimas",0,0.05f);
                        Time.timeScale = 1;
						end = false;
					}
			
		}
	}
}
