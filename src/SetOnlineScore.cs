/*
 * Runs the game-over screen. Start caches the screen size and the saved last score, and OnGUI then
 * moves through three stages held in menuOn, canPost and finalMenu. Posting opens a name field.
 * Sending hands the name and score to ScoreObj through SendMessage and then mirrors its text in
 * highMesh. Leaving starts a repeating whiteScreen fade that loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class SetOnlineScore : MonoBehaviour {
    public GUISkin style;
    public GUITexture whiteScreen;
    public Texture playAgn;
    public Texture postScr;
    public Texture goMenu;
    public Texture send;
    public GameObject musicObj;
    public string nickName = "";
    public string stringToEdit = "Player";
    public TextMesh scoreText;
    public TextMesh nameMesh;
    public TextMesh highMesh;
    public GUIText ScoreObj;
    /// <summary>
    /// a, b, z and v divide the screen width to place the name field. With all four at 2 on an
    /// 800-pixel-wide screen, the field sits at (400, 400) and is 400 by 400.
    /// </summary>
    public float a = 2f;
    public float b = 2f;
    public float z = 2f;
    public float v = 2f;
    /// <summary>
    /// Screen size is read once in Start, so later resolution changes do not move the buttons.
    /// </summary>
    float x;
    float y;
    bool menuOn = true;
    bool canPost;
    bool finalMenu;
    public string nick;
    public GameObject adds;
    int lastScore;

    public IEnumerator Start()
    {
        nameMesh.gameObject.SetActiveRecursively(false);
        highMesh.gameObject.SetActiveRecursively(false);

        x = Screen.width;
        y = Screen.height;

        lastScore = PlayerPrefs.GetInt("LastScore");

        scoreText.text = "GAME OVER! " + " \n" + " \n" + "SCORE: " + lastScore.ToString();

        yield return new WaitForSeconds(1);//stabdom ekrano rodom reklaima
        adds = GameObject.Find("_AdBannerObserver");        
    }

    public void OnGUI(){       
       
        GUI.skin = style;
        // Box font size scales with screen height, for example 72 on a 720-pixel-tall screen.
        GUI.skin.box.fontSize = (int)(y / 10);
        
       if(menuOn){
            nameMesh.gameObject.SetActiveRecursively(false);

           // Buttons share a row at 62.5% of the height and are each about a fifth of the width
           // wide. On a 960-pixel-wide screen their left edges are 64, 384 and about 686.
           if (GUI.Button(new Rect(x / 15, y / 1.6f, x / 4.8f, y / 4), postScr)){
                audio.Play();
                menuOn = false;
                canPost = true;
            }

           if (GUI.Button(new Rect(x / 1.4f, y / 1.6f, x / 4.8f, y / 4), goMenu))
           {
               musicObj.gameObject.SendMessage("Pipiec");
                audio.Play();
                // Repeats every 0.05 seconds until the scene load ends it. Clearing menuOn stops
                // this stage from drawing again.
                InvokeRepeating("Baltejimas1", 0.0f, 0.05f);
                menuOn = false;
                Destroy(adds);
           }

           if (GUI.Button(new Rect(x / 2.5f, y / 1.6f, x / 4.8f, y / 4), playAgn))
           {
               musicObj.gameObject.SendMessage("Pipiec");
                audio.Play();
                InvokeRepeating("Baltejimas2", 0.0f, 0.05f);
                menuOn = false;
                Destroy(adds);
            }          
        }

        if(canPost){
            nameMesh.gameObject.SetActiveRecursively(true);

            scoreText.text = "SCORE: " + lastScore.ToString(); 


          // Input is capped at 6 characters. The rect uses the width for all four values.
          stringToEdit = GUI.TextField (new Rect ( x/a, x/b, x/z, x/v), stringToEdit, 6);

            if (GUI.Button(new Rect(x / 1.4f, y / 1.6f, x / 4.8f, y / 4), send)){
                audio.Play();
                canPost = false;
                // nickName is copied from stringToEdit in Update, so it holds the text as of the
                // last frame.
                nick = nickName + "   :";
                 

                // The name and score go over as separate messages before the send and refresh
                // messages.
                ScoreObj.gameObject.SendMessage("GetNick", nick);
                ScoreObj.gameObject.SendMessage("GetScr", lastScore.ToString());
                ScoreObj.gameObject.SendMessage("SendToIntermet");
                ScoreObj.gameObject.SendMessage("Refresh");
                finalMenu = true;
            }                    
        }

        if(finalMenu){
            nameMesh.gameObject.SetActiveRecursively(false);
            scoreText.gameObject.SetActiveRecursively(false);
            highMesh.gameObject.SetActiveRecursively(true);

            // This is copied on every GUI pass, so highMesh follows ScoreObj's text as it changes.
            highMesh.text = ScoreObj.text;            

             if (GUI.Button(new Rect(x / 1.4f, y / 1.6f, x / 4.8f, y / 4), goMenu))
            {
                Destroy(adds);
                musicObj.gameObject.SendMessage("Pipiec");
                audio.Play();
                 InvokeRepeating("Baltejimas1", 0.0f, 0.05f);
                menuOn = false;
                finalMenu = false;
            }

             if (GUI.Button(new Rect(x / 2.5f, y / 1.6f, x / 4.8f, y / 4), playAgn))
             {
                 Destroy(adds);
                 musicObj.gameObject.SendMessage("Pipiec");
                 audio.Play();
                 InvokeRepeating("Baltejimas2", 0.0f, 0.05f);
                 menuOn = false;
                 finalMenu = false;
             }
        }       
    }

    public void Update()
    {
        // The label is set before nickName is refreshed, so it shows the name one frame behind the
        // field.
        nameMesh.text = "Name  :  " + nickName;       
        nickName = stringToEdit;

    }

    public void Baltejimas1(){
        Color color = whiteScreen.color;
        // Each call adds 0.02 to alpha. From 0 it passes 0.5 after about 25 calls, roughly 1.25
        // seconds at the 0.05-second repeat, and then the menu scene loads.
        color.a += 0.02f;
        whiteScreen.color = color;
        if (whiteScreen.color.a > 0.5f)
            Application.LoadLevel("menu");
    }

    public void Baltejimas2()
    {
        Color color = whiteScreen.color;
        color.a += 0.02f;
        whiteScreen.color = color;
        if (whiteScreen.color.a > 0.5f)
            Application.LoadLevel("run");
    }
}
