/*
 * Runs a one-time tutorial hint when the player enters this trigger. Entering slows time to a
 * tenth and starts a coroutine for each enabled hint. The coroutine raises a flag that OnGUI reads
 * to draw that hint's texture and caption. After a short wait it clears the flag and removes this
 * component. Screen size is cached once in Awake for the layout.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialEnabler : MonoBehaviour {

    public bool enableSmallJump;
    public bool enableBigJump;
    public bool enableClimb;
    public bool enableGyro;

    public GUISkin style;

    public Collider player;

    public Texture bigTexture;
    public Texture smallTexture;
    public Texture climbTexture;
    public Texture gyroTexture;


    public bool small;
    public bool big;
    public bool climb;
    public bool gyro;

    float x;
    float y;


    public virtual void Awake() {

        x = Screen.width;
        y = Screen.height;

    }

    public virtual void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player")) {

            player = other;

            if(enableSmallJump) {
                // WaitForSeconds counts scaled time, so the 0.2 s wait in the coroutines lasts
                // about 2 real seconds at this scale.
                Time.timeScale = 0.1f;
                StartCoroutine(Small());
            }

            if(enableBigJump) {
                Time.timeScale = 0.1f;
                StartCoroutine(Big());
            }

            // Climb only raises its flag: OnGUI draws nothing for it and no coroutine removes the
            // component.
            if(enableClimb)
                climb = true;

            if(enableGyro) {
                Time.timeScale = 0.1f;
                StartCoroutine(Gyro());
            }
        }
    }

    public virtual void OnGUI() {

        GUI.skin = style;
        
        if(small) {
            GUI.DrawTexture(new Rect(x / 15, y / 2 + 10, x - x / 8, y / 2 - 15), smallTexture);    
            GUI.Box(new Rect(x / 15, y / 2 + 10, x - x / 8, y / 2 - 15), "TOUCH HERE TO LEAP \n OVER SMALL OBSTACLES");
            // OnGUI runs on every GUI event, so the time scale stays at 0.1 for as long as a hint
            // is shown.
            Time.timeScale = 0.1f;
        }
        if (big) {
            Time.timeScale = 0.1f;
            GUI.DrawTexture(new Rect(x / 8, y / 50, x - x / 6, y / 2 - 10), bigTexture);
            GUI.Box(new Rect(x / 8, y / 50, x - x / 6, y / 2 - 10), "TOUCH HERE TO PERFORM A JUMP");
        }

        if (gyro) {
            Time.timeScale = 0.1f;
            // Both vertical values come from the width; at 1280 wide the rect is 320, about 222,
            // 640 by about 441.
            GUI.DrawTexture(new Rect(x / 4, x / 2 / 1.44f / 2, x / 2, x / 2 / 1.45f), gyroTexture);
        }
    
    }

    public virtual IEnumerator Small() {

        small = true;
        Time.timeScale = 0.1f;

        yield return new WaitForSeconds(0.2f);

        small = false;
        // Only this component is removed, so a second entry into the trigger shows no hint.
        Destroy(this);
    
    }

    public virtual IEnumerator Big() {
        big = true;
        Time.timeScale = 0.1f;

        yield return new WaitForSeconds(0.2f);

        big = false;
        Destroy(this);
    }

    public virtual IEnumerator Gyro() {

        gyro = true;
        Time.timeScale = 0.1f;

        yield return new WaitForSeconds(0.2f);

        gyro = false;
        Destroy(this);
    }
}
