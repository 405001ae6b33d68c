/*
 * Drives an endless-runner player. Each frame, Update reads the accelerometer for sideways speed
 * and the Jump key or two full-screen GUI buttons for jumps, applies gravity, and moves the
 * CharacterController forward at speed. A white full-screen overlay shares its alpha between the
 * opening fade-out, the pause dimming and the closing fade-ins that load a scene or quit. Update
 * and Pausing both set Time.timeScale: it is held low while paused, halved after long airtime, and
 * otherwise put back to 1. The boost, climb and gravity coroutines overwrite speed,
 * leftRightSpeed, jumpSpeed and gravity for a while, then restore what they changed from the main*
 * fields, which Awake also copies in.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class Runner : MonoBehaviour
{
    /// <summary>
    /// The main* values are the baseline the working fields return to after Awake and after each
    /// coroutine that changes them.
    /// </summary>
    public float mainSpeed = 6.0f;
    public float mainLeftRightSpeed = 2.0f;
    public float mainJumpSpeed = 8.0f;
    public float mainGravity = 20.0f;
    public float moveThreshold = 0.2f;
    public Transform cameraTransform;
    public GameObject cameraAnim;
    public GUISkin style;
    public GUITexture whiteScreen;
    public string[] climbAnimations;

    //Pause
    public Texture pauseBut;
    public Texture playBut;
    public Texture pauseMenu;
    public Texture pauseRestart;
    public Texture pauseResume;
    public Texture pauseQuit;
    public GameObject soundObj;
    public bool isTutorial;
    private Texture pausePlayBut;
    private bool isPause = false;
    /// <summary>
    /// a, b and z only shape the pause-menu rectangles in OnGUI: each button is x/a wide and y/b
    /// tall, and each is shifted up by y/z.
    /// </summary>
    private float a = 3.0f;
    private float b = 3.125f;
    private float z = 24; 
    // Audio
    public AudioClip[] walkSounds;
    private AudioSource audioWalk;


    //Menu Bool
    private bool isMenuOn;

    //iPhone accelerometer support
    private float iPx;

    /// <summary>
    /// Update overwrites x and z every frame, so only y carries over between frames, building up
    /// jump impulses and gravity.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController controller;

    //player options
    //sound effect
    private float audioStepLength = 0.3f;
    private AudioClip randucha;



    //Forwarder
    private Vector3 forward;
    private Vector3 leftRight;
    private float rightSpeed;

    //Screen
    private float x;
    private float y;

    //Ledge climb
    private Transform toClimb;
    private float climbSpeed = 1.0f;

    //Options Calculation
    public float speed = 6.0f;
    public float speedNow;
    private float leftRightSpeed = 6.0f;
    private float jumpSpeed = 10.0f;
    private float gravity = 20.0f;

    public Transform totoClimb;

    /// <summary>
    /// Stays true until the overlay alpha drops below 0.02, after which Nubaltejimas stops changing
    /// the alpha.
    /// </summary>
    private bool darBaltas = true;
    private bool inAir;
    /// <summary>
    /// Grows by 0.05 for each airIn call while inAir and returns to 0 once grounded; Update
    /// compares it with 2 and 3 to pick the time scale.
    /// </summary>
    private float airTime;

    /// <summary>
    /// True for the first two seconds after Start. While it is set, Update and OnGUI skip pausing,
    /// the pause button, camera tilt and the airtime time-scale rules.
    /// </summary>
    private bool StartSlow = true;

    /// <summary>
    /// Set when a restart, menu or quit fade begins, so that Pausing stops zeroing the overlay
    /// alpha that the Baltejimas methods are raising.
    /// </summary>
    private bool runEnd = false;

    private bool isPauseBut = true;

    private bool umpalumpa = true;

    IEnumerator Start()
    {
        leftRightSpeed = mainLeftRightSpeed;
        yield return new WaitForSeconds(2);
        StartSlow = false;
    }

    //SetUp
    void Awake()
    {
     
        // Animation.Play stops only clips on the same layer. Putting jumpLook on a higher layer
        // than cameraRun stops the per-frame cameraRun call in Update from cancelling it, and
        // jumpLook takes precedence while it plays.
        cameraAnim.animation["cameraRun"].layer = -1000;
        cameraAnim.animation["jumpLook"].layer = -100;

        controller = (CharacterController)GetComponent(typeof(CharacterController));
        // Adds one AudioSource that PlayStepSounds reuses, swapping its clip on each step.
        audioWalk = AddAudio(randucha, false, false, 0.5f);
        forward = transform.TransformDirection(Vector3.forward);
        leftRight = transform.TransformDirection(Vector3.left);
        StartCoroutine(PlayStepSounds());

        // Screen size is read only here, so the GUI rectangles in OnGUI do not follow later
        // resolution or orientation changes.
        x = Screen.width;
        y = Screen.height;
  
        speed = mainSpeed;
        leftRightSpeed = mainLeftRightSpeed;
        jumpSpeed = mainJumpSpeed;
        gravity = mainGravity;


        // The overlay starts fully opaque. Nubaltejimas takes 0.02 alpha off every 0.05 s, so a
        // fade from 1 would take about 50 calls, or 2.5 s. Once StartSlow clears, Pausing zeroes
        // the alpha each frame, which ends the fade sooner.
        Color fade = whiteScreen.color;
        fade.a = 1;
        whiteScreen.color = fade;
        InvokeRepeating("Nubaltejimas", 0, 0.05f);
        // airIn runs every 0.1 s but adds only 0.05, so airTime rises at half the rate of game
        // time: it passes 2 after about 4 s of airtime.
        InvokeRepeating("airIn", 0, 0.1f);

    }

    //Movement
    void Update()
    {
        // Escape only sets the pause. Leaving the pause takes the resume or pause button in OnGUI.
        if (Input.GetKey(KeyCode.Escape))
            isPause = true;

        Pausing();
        
        iPx = Input.acceleration.y;
        speedNow = controller.velocity.magnitude;


        if (controller.isGrounded)
        {
            inAir = false;
            cameraAnim.animation.Play("cameraRun");
        }
        if (!controller.isGrounded)
            inAir = true;

        if (!StartSlow && !isPause) // Stop slowdown;
        {

            // Between airTime 0 and 2 the scale is left unchanged. Above 2 it drops to 0.5, and
            // above 3 it returns to 1. For example, airTime 2.5 gives 0.5 and 3.05 gives 1.
            if (airTime == 0) Time.timeScale = 1.0f;

            if (airTime > 2) Time.timeScale = 0.5f;

            if (airTime > 3) Time.timeScale = 1.0f;
        }

        // Tilt under moveThreshold stops the sideways speed.
        float m = Mathf.Abs(iPx);
        float s = Mathf.Sign(iPx);
        // Example: iPx = 0.5 with leftRightSpeed 2 gives rightSpeed = 2 * -1 * 1 * 0.5 = -1. iPx =
        // 0.1 falls under the default threshold of 0.2 and gives 0.
        if (m > moveThreshold)
            rightSpeed = leftRightSpeed * -1 * s * m;
        else rightSpeed = 0;

        //Perspective Camera Rotation
        if (!StartSlow) cameraTransform.Rotate(0, 0, iPx / 2);


        //BARRELLL (JUMP) PORABBBBB
        if (Input.GetButton("Jump") && controller.isGrounded)
        {
            // Like the jump buttons, the Jump button is taken only while grounded.
            moveDirection.y = jumpSpeed;
            cameraAnim.animation.Play("jumpLook");
        }

        //apply movement
        moveDirection.z = speed;
        moveDirection.x = rightSpeed;

        // Gravity accumulates into moveDirection.y while airborne; on the ground a fall starts from rest.
        if (controller.isGrounded && moveDirection.y < 0) moveDirection.y = 0;
        // Gravity is subtracted even when grounded, so the controller keeps pressing down and
        // isGrounded stays true after the next Move.
        moveDirection.y -= gravity * Time.deltaTime;
        // Move takes a displacement, so the velocity is scaled by deltaTime; with speed 6 and a
        // 0.02 s frame the runner moves 0.12 forward.
        controller.Move(moveDirection * Time.deltaTime);


    }

    //ground sounds
    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        // Each call adds a new AudioSource component to this GameObject.
        AudioSource newAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }

    /// <summary>
    /// Loops for the life of the component. While grounded and moving faster than 0.3, it plays a
    /// random walkSounds clip every 0.25 s of scaled time; otherwise it checks again next frame.
    /// walkSounds needs at least one clip.
    /// </summary>
    IEnumerator PlayStepSounds()
    {
        while (true)
        {

            if (controller.isGrounded && controller.velocity.magnitude > 0.3f)
            {
                AudioClip clip = walkSounds[Random.Range(0, walkSounds.Length)];
                audioWalk.clip = clip;
                audioWalk.Play();
                yield return new WaitForSeconds(0.25f);


            }
            else
                yield return null;
        }
    }

    // Draw Jump Buttons
    void OnGUI()
    {
        GUI.skin = style;
        if (!isPause)
        {
            {
                // The two label-less buttons cover the upper and lower halves of the screen. The
                // top one gives a full jump and the bottom one gives jumpSpeed / 1.8, for example
                // 8 / 1.8 ≈ 4.4.
                if (GUI.Button(new Rect(x / 8f, y / 50, x - (x / 6), y / 2 - 10), "") && controller.isGrounded)
                {
                    moveDirection.y = jumpSpeed;
                    cameraAnim.animation.Play("jumpLook");
                }
            }
            {

                if (GUI.Button(new Rect(x / 15, y / 2 + 10, x - x / 8, y / 2 - 15), "") && controller.isGrounded)
                {
                    moveDirection.y = jumpSpeed / 1.8f;
                    cameraAnim.animation.Play("jumpLook");
                }

            }
        }

        if (!StartSlow)
        {
            // A square x/11 wide, inset x/80 from the top-left, with x used for both offsets; on
            // an 800-wide screen it is about 73 px at (10, 10). Pausing switches its texture
            // between pauseBut and playBut.
            if (isPauseBut && GUI.Button(new Rect(x / 80, x / 80, x / 11, x / 11), pausePlayBut)) //drawing my food little button
            {
                Debug.Log("Clic4ked the button with an image");
                isPause = !isPause;
            }

            if (isPause)
            {
                // Each menu button is x/a wide with its left edge at x/2 - x/(2a), which is x/3
                // for a = 3, so the buttons are centred. With y = 480 each is 153.6 tall, and
                // their tops fall at about -20 (resume), 95 (restart), 210 (menu) and 325 (quit).
                if (GUI.Button(new Rect(x / 2 - x / (2 * a), (y / (-z)), x / a, y / b), pauseResume))
                {
                    Debug.Log("Click");
                    isPause = !isPause;
                }
                // Restart, menu and quit run the same steps: zero the overlay, start their
                // Baltejimas fade, unpause, hide the pause button, set runEnd and call InformSnd.
                if (GUI.Button(new Rect(x / 2 - x / (2 * a), y / b - y / (4 * b) - y / z, x / a, y / b), pauseRestart))
                {
                    Color fade = whiteScreen.color;
                    fade.a = 0;
                    whiteScreen.color = fade;
                    InvokeRepeating("Baltejimas2", 0, 0.05f);
                    isPause = false;
                    isPauseBut = false;
                    runEnd = true;  
                    InformSnd();

                }
                if (GUI.Button(new Rect(x / 2 - x / (2 * a), (2 * (y / b) - y / (2 * b)) - y / z, x / a, y / b), pauseMenu))
                {
                    Color fade = whiteScreen.color;
                    fade.a = 0;
                    whiteScreen.color = fade;
                    InvokeRepeating("Baltejimas1", 0, 0.05f);
                    isPause = false;
                    isPauseBut = false;
                    runEnd = true;
                    InformSnd();
                    
                }


                if (GUI.Button(new Rect(x / 2 - x / (2 * a), (3 * (y / b) - y / (1.33f * b)) - y / z, x / a, y / b), pauseQuit))
                {
                    Color fade = whiteScreen.color;
                    fade.a = 0;
                    whiteScreen.color = fade;
                    InvokeRepeating("Baltejimas3", 0, 0.05f);
                    isPause = false;
                    isPauseBut = false;
                    runEnd = true;
                    InformSnd();
                    
                }
            }

        }
    }

    public void InformSnd()
    {
        // SendMessage requires a receiver by default, so soundObj needs a component with a Pipiec
        // method or Unity logs an error.
        soundObj.gameObject.SendMessage("Pipiec");
    }

    /// <summary>
    /// While it runs, the zeroed speeds hold the runner still and gravity drops to 10. After two
    /// seconds of scaled time, the values are restored from the main* fields. climbAnimations needs
    /// at least one entry.
    /// </summary>
    IEnumerator LedgeClimb(Transform toClimb)
    {
        speed = 0;
        leftRightSpeed = 0;
        jumpSpeed = 0;
        gravity = 10;
        totoClimb = toClimb;
        print(totoClimb.transform.position);
        string randomAnim = climbAnimations[Random.Range(0, climbAnimations.Length)];

        // With climbSpeed 1, the Lerp returns toClimb.position exactly, so the runner snaps to the
        // target.
        transform.position = Vector3.Lerp(transform.position, toClimb.position, climbSpeed);
        transform.rotation = Quaternion.Slerp(transform.rotation, transform.rotation, 0.3f);
        // Update overwrites x and z on its next frame, so only the y component of this vector
        // persists.
        moveDirection = new Vector3(0.2f, 0, 0);
        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= climbSpeed;

        cameraAnim.animation.Play(randomAnim);
        yield return new WaitForSeconds(2);
        speed = mainSpeed;
        leftRightSpeed = mainLeftRightSpeed;
        jumpSpeed = mainJumpSpeed;
        gravity = mainGravity;


    }

    //Bltejimai
    public void Nubaltejimas()
    {

        if (darBaltas)
        {
            Color fade = whiteScreen.color;
            fade.a = whiteScreen.color.a - 0.02f;
            whiteScreen.color = fade;

        }
        // Once the alpha is under 0.02, whether lowered here or zeroed by Pausing, darBaltas stays
        // false and later calls leave the overlay alone.
        if (whiteScreen.color.a < 0.02f)
            darBaltas = false;
    }

    public void airIn()
    {
        if (inAir)
            airTime = airTime + 0.05f;
        if (!inAir)
            airTime = 0;
    }

    //Pausing
    public void Pausing()
    {
        // Called every frame from Update; it does nothing during the StartSlow period.
        if (!StartSlow)
        {
            if (isPause)
            {
                pausePlayBut = playBut;
                // At 0.01, movement and scaled waits run at one hundredth of normal speed; for
                // example, a 2 s WaitForSeconds lasts about 200 s of real time.
                Time.timeScale = 0.01f;
                Color fade = whiteScreen.color;
                fade.a = 0.4f;
                whiteScreen.color = fade;

            }

            if (!isPause)
            {
                pausePlayBut = pauseBut;
                Time.timeScale = 1;
                if (!runEnd)
                {
                    Color fade = whiteScreen.color;
                    fade.a = 0;
                    whiteScreen.color = fade;
                }
            }
        }
    }

    /// <summary>
    /// Each Baltejimas call adds 0.02 to the alpha that OnGUI zeroed, so passing 0.98 takes about
    /// 50 calls, or 2.5 s at one call per 0.05 s, before the scene loads.
    /// </summary>
    public void Baltejimas1()
    {

        Color fade = whiteScreen.color;
        fade.a = whiteScreen.color.a + 0.02f;
        whiteScreen.color = fade;


        if (whiteScreen.color.a > 0.98f)
        Application.LoadLevel("menu");

    }

    public void Baltejimas2()
    {

        Color fade = whiteScreen.color;
        fade.a = whiteScreen.color.a + 0.02f;
        whiteScreen.color = fade;


        // isTutorial decides which scene a restart loads.
        if (whiteScreen.color.a > 0.98f)
            if (isTutorial)
                Application.LoadLevel("tutorial");
            else Application.LoadLevel("run");
    }

    public void Baltejimas3()
    {

        Color fade = whiteScreen.color;
        fade.a = whiteScreen.color.a + 0.02f;
        whiteScreen.color = fade;


        // This uses a lower threshold than the other two fades: about 36 calls, or 1.8 s.
        // Application.Quit is ignored in the editor, so the print still appears there.
        if (whiteScreen.color.a > 0.7f)
        {
            Application.Quit();
            print("byebye");
        }
        
    }

    //Booster Maker
    IEnumerator SpeedOne()
    {
        // Each booster turns off steering, launches upward at 15, and after a short delay runs at
        // a high forward speed, then steps it down before restoring the main values. This one runs
        // at 100 for 2.5 s, then 40 and 20, about 3.4 s in all, counted in scaled time.
        leftRightSpeed = 0;
        jumpSpeed = 15;
        moveDirection.y = jumpSpeed;
        yield return new WaitForSeconds(0.15f);
        cameraAnim.animation.Play("whoosh1");
        speed = 100;
        yield return new WaitForSeconds(2.5f);
        speed = 40;
        yield return new WaitForSeconds(0.25f);
        speed = 20;
        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.25f);
        // These restores happen unconditionally, so a booster that ends while another is still
        // running also resets that booster's values.
        leftRightSpeed = mainLeftRightSpeed;
        jumpSpeed = mainJumpSpeed;
        speed = mainSpeed;

    }

    /// <summary>
    /// Peaks at 150 for 2 s, then steps through 100, 40 and 20; about 3.2 s in all.
    /// </summary>
    IEnumerator SpeedTwo()
    {
        leftRightSpeed = 0;
        jumpSpeed = 15;
        moveDirection.y = jumpSpeed;
        yield return new WaitForSeconds(0.2f);
        cameraAnim.animation.Play("whoosh1");
        speed = 150;
        yield return new WaitForSeconds(2f);
        speed = 100;
        yield return new WaitForSeconds(0.5f);
        speed = 40;
        yield return new WaitForSeconds(0.25f);
        speed = 20;
        yield return new WaitForSeconds(0.25f);
        leftRightSpeed = mainLeftRightSpeed;
        jumpSpeed = mainJumpSpeed;
        speed = mainSpeed;


    }

    /// <summary>
    /// Peaks at 170 for 3 s, then steps through 120, 90, 50 and 20; about 4.15 s in all.
    /// </summary>
    IEnumerator SpeedThree()
    {
        leftRightSpeed = 0;
        jumpSpeed = 15;
        moveDirection.y = jumpSpeed;
        yield return new WaitForSeconds(0.15f);
        cameraAnim.animation.Play("whoosh1");
        speed = 170;
        yield return new WaitForSeconds(3);
        speed = 120;
        yield return new WaitForSeconds(0.25f);
        speed = 90;
        yield return new WaitForSeconds(0.25f);
        speed = 50;
        yield return new WaitForSeconds(0.25f);
        speed = 20;
        yield return new WaitForSeconds(0.25f);
        leftRightSpeed = mainLeftRightSpeed;
        jumpSpeed = mainJumpSpeed;
        speed = mainSpeed;

    }

    void Jumpy()
    {
        // Sets the vertical velocity to three times mainJumpSpeed (24 with the default 8), with no
        // grounded check. jumpSpeed is put back at once, so only this one impulse changes.
        jumpSpeed = mainJumpSpeed*3;
        moveDirection.y = jumpSpeed;
        jumpSpeed = mainJumpSpeed;


    }

    IEnumerator LessGravity()
    {
        // Halves gravity (20 to 10 by default) for ten seconds of scaled time, then restores
        // mainGravity.
        gravity = mainGravity / 2;

        yield return new WaitForSeconds(10);

        gravity = mainGravity;
    }

    static void Main()
    {
    }
}
