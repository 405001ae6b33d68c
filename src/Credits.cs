/*
 * Shows the credits text on a TextMesh with a back button. Pressing the button starts a white
 * overlay fade, then loads the menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Credits : MonoBehaviour
{
	public string text;

	public TextMesh textM;

	public Texture backBut;

	public GUITexture whiteScreen;

	public GUISkin style;

	private float x;

	private float y;

	private bool show;

	public Credits()
	{
		show = true;
	}

	public virtual void Start()
	{
		x = Screen.width;
		y = Screen.height;
		Color color = whiteScreen.color;
		color.a = 0f;
		whiteScreen.color = color;
		text = "Credits" + "\n" + "\n " + "Art: " + "\n " + "  " + "\n " + " Brabeza Jalrelia" + " " + "\n " + "------------------------" + "  " + "\n " + "  Programmers: " + "  " + "\n " + "\n " + "  Brabeza Jalrelia" + "\n " + "\n " + "  Lorbefen Brisavia (CodeName: WeltaRix)" + "\n " + "------------------------" + "\n " + "  Music:" + "\n " + "  " + "\n" + " Decisions   Kevin MacLeod (incompetech.com)" + "  " + "\n" + " Harmful or Fatal   Kevin MacLeod (incompetech.com)" + "  " + "\n" + " Bet you can ver2   Kevin MacLeod (incompetech.com)";
		textM.text = text;
	}

	public virtual void OnGUI()
	{
		GUI.skin = style;
		// The button is a fifth of the screen wide and about 24% high, set in from the
		// bottom-right corner by a sixteenth of the screen. Clearing show hides the button after
		// one press, so the repeating fade is started only once.
		if (show && GUI.Button(new Rect(x - x / 5 - x / 16, y - y / 4.1666f - y / 16, x / 5, y / 4.1666f), backBut))
		{
			InvokeRepeating("Baltejimas", 0f, 0.05f);
			show = false;
		}
	}

	public virtual void Baltejimas()
	{
		Color color = whiteScreen.color;
		color.a += 0.02f;
		whiteScreen.color = color;
		// At 0.02 every 0.05 seconds, alpha passes 0.7 after about 36 steps, close to 1.8 seconds.
		if (whiteScreen.color.a > 0.7f)
		{
			Application.LoadLevel("menu");
		}
	}

	public virtual void Main()
	{
	}
}
