/*
 * Counts the coins the player picks up and runs a full-screen fade overlay. Start switches from
 * the intro camera to the first-person one after 35 seconds. Each Coin trigger lowers the count,
 * and at zero the overlay fades out, the cameras swap back and the congratulation texts show while
 * it fades in. fadeIn and fadeOut only set the direction OnGUI steps alpha in.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CoinCounter : MonoBehaviour
{
	public int score;

	public Texture2D fadeOutTexture;

	public Texture2D gamename;

	public float fadeSpeed;

	public int drawDepth;

	public Camera Cam;

	public Camera fpsCam;

	public GUIText Coins;

	public GUIText Congratulation;

	public GUIText Congratulation1;

	private float alpha;

	private int fadeDir;

	public CoinCounter()
	{
		score = 20;
		fadeSpeed = 0.3f;
		drawDepth = -1000;
		alpha = 1f;
		fadeDir = -1;
	}

	public virtual IEnumerator Start()
	{
		alpha = 1f;
		Congratulation.enabled = false;
		Congratulation1.enabled = false;
		yield return new WaitForSeconds(35f);
		Cam.enabled = false;
		fpsCam.enabled = true;
		Coins.text = "Coins left   " + score.ToString();
	}

	public virtual void OnGUI()
	{
		// At 0.3 a second, a full fade from 1 to 0 takes about 3.3 seconds, and the clamp holds
		// alpha at the end after that.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fadeOutTexture);
		GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), gamename);
	}

	public virtual void fadeIn()
	{
		fadeDir = -1;
	}

	public virtual void fadeOut()
	{
		fadeDir = 1;
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.tag == "Coin")
		{
			score--;
			UnityEngine.Object.Destroy(other.gameObject);
			audio.Play();
			Coins.text = "Coins left   " + score.ToString();
			if (score <= 0)
			{
				fadeOut();
				yield return new WaitForSeconds(1f);
				Cam.enabled = true;
				fpsCam.enabled = false;
				yield return new WaitForSeconds(1f);
				Coins.enabled = false;
				fadeIn();
				Congratulation.enabled = true;
				Congratulation1.enabled = true;
			}
		}
		yield break;
	}

	public virtual void Main()
	{
	}
}
