/*
 * Reads five saved high scores once at start and builds a numbered text block from them. It draws
 * that text over a background texture, with a back button that loads the menu scene. All
 * rectangles and the box font size are scaled from the screen size captured in Start, so they do
 * not follow later resolution changes.
 */
using System;

using UnityEngine;

[Serializable]
public class GunRunHighScore : MonoBehaviour
{
    public int highScore1;
    public int highScore2;
    public int highScore3;
    public int highScore4;
    public int highScore5;
    public GUISkin style;
    public Texture fonas;
    public Texture backButton;
    private string text;
    private int x;
    private int y;
	
    public virtual void Start()
    {
        x = Screen.width;
        y = Screen.height;
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so missing scores show as
        // 0.
        highScore1 = PlayerPrefs.GetInt("HighScore1");
        highScore2 = PlayerPrefs.GetInt("HighScore2");
        highScore3 = PlayerPrefs.GetInt("HighScore3");
        highScore4 = PlayerPrefs.GetInt("HighScore4");
        highScore5 = PlayerPrefs.GetInt("HighScore5");
        text = "YOUR HIGHSCORES" + "\n" + "1.    " + highScore1 + "\n" + "2.    " + highScore2 + "\n" + "3.    " + highScore3 + "\n" + "4.    " + highScore4 + "\n" + "5.    " + highScore5;
    }

    public virtual void OnGUI()
    {
        GUI.skin = style;
        GUI.skin.box.fontSize = y / 13;
        GUI.DrawTexture(new Rect(x / 2 - x / 3.8f, y / 2 - y / 3 - y / 10, x / 1.9f, y / 1.6f), fonas);
        GUI.Box(new Rect(x / 2 - x / 3.2f, y / 2 - y / 3.2f - y / 10, x / 1.6f, y / 1.6f), text);
		
        if(GUI.Button(new Rect(x / 2 + x / 8, y / 2 + y / 9.6f + y / 8, x / 4, y / 4.8f), backButton))
        {
            Application.LoadLevel("menu");
        }
    }

    public virtual void Main()
    {
    }
}
