using UnityEngine;

public class fps : MonoBehaviour {
	//FPS should be attached to a guitext component
	//Create a guitext component by doing this:
	//GameObject -> Create Other -> GUI Text
	//and then attach this script to that gameobject
	public float updateInterval = 0.5f;
	
	private int frames = 0;
	private float timeleft;
	private float accum=0;
	// Use this for initialization
	void Start () {
		// guiText refers to a GUIText on this same GameObject.
		if( !guiText)
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		// Example: 30 frames at 1/60 s with timeScale 1 each add 60, so the average shown is 60.
		// At timeScale 0 it shows 0.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
 			// display metrics
			guiText.text = (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
		
	}
}
