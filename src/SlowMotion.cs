/*
 * Starts the scene with time frozen and tight fog, then eases both toward normal in steps every
 * 0.07 seconds.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour {

    public bool isSlowMo=true; 

    
    // Use this for initialization
    public void Start () {
	   Time.timeScale = 0;
       RenderSettings.fogStartDistance = 0;
       RenderSettings.fogEndDistance = 10;
      InvokeRepeating("SlowMot", 0.0f, 0.07f);
        
	}
	
	public void SlowMot () {

        if(isSlowMo==true){
           Time.timeScale += 0.03f; 
           RenderSettings.fogStartDistance +=1; 
           RenderSettings.fogEndDistance += 3.1f;  
        }
	    // After about 34 steps of 0.03 the scale reaches 1 and stepping stops. The scale is not
	    // clamped, so it can end slightly above 1.
	    if(Time.timeScale >= 1) isSlowMo = false;  
	}
}
