/*
 * Hides the cursor at start and makes P toggle a pause: the first press shows the cursor, sets
 * timeScale to 0 and mutes all audio, and the next press restores all three.
 */
using UnityEngine;

[System.Serializable]
public class HideMouse : MonoBehaviour {
 
 private bool showingCursor = false;
 
 public void Start () {
     Screen.showCursor = false;
 }
 
 public void Update () { 
     
    if (Input.GetKeyDown(KeyCode.P)) {
     
     if (showingCursor == true) {
     Screen.showCursor = false;
     
     showingCursor = false;
     
     Time.timeScale = 1;
     AudioListener.volume = 1;
      
     }
     else {
     if (! showingCursor) {
     Screen.showCursor = true;
     
     showingCursor = true;
     
     Time.timeScale = 0;
     AudioListener.volume = 0;
     }
     }
     }
 }
}
