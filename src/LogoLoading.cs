/*
 * Plays an intro in which both GUITextures start transparent. The logo fades in, holds for
 * waitTime, fades out and is disabled; then the game name does the same, and the menu scene loads.
 * Each step is an InvokeRepeating callback that, on reaching its threshold, starts a coroutine
 * that schedules the next step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LogoLoading : MonoBehaviour {

	public GUITexture logo;
	public GUITexture gameName;

	public float inB = 0.05f;
	public float outB = 0.05f;

	public float waitTime = 0.5f;

	public bool inBBol = true;
	public bool inBBol1 = true;

	public IEnumerator Start () {
		Color logoColor = logo.color;
		logoColor.a = 0;
		logo.color = logoColor;
		Color nameColor = gameName.color;
		nameColor.a = 0;
		gameName.color = nameColor;

		yield return new WaitForSeconds(0.5f);

		// The fade-in gains 0.02 alpha per 0.05 s, about 36 calls or 1.8 s to pass 0.7.
		InvokeRepeating("Baltejimas", 0, 0.05f);

	}


	public void Baltejimas(){
		// This repeat is never cancelled; inBBol turns later calls into no-ops once the logo is
		// up.
		if (inBBol){
		Color logoColor = logo.color;
		logoColor.a += 0.02f;
		logo.color = logoColor;
		if (logo.color.a > 0.7f){
			inBBol = false;
			StartCoroutine(Wait());
			}
		}
	}

	public IEnumerator Wait(){
		yield return new WaitForSeconds(waitTime);
		// The fade-out runs faster, 0.02 per 0.04 s, about 1.4 s from roughly 0.72.
		InvokeRepeating("Nubaltejimas", 0, 0.04f);
	}

	public void Nubaltejimas(){
		Color logoColor = logo.color;
		logoColor.a -= 0.02f;
		logo.color = logoColor;
		if (logo.color.a < 0.02f){
			logo.gameObject.SetActiveRecursively (false);
			CancelInvoke("Nubaltejimas");
			StartCoroutine(Wait2());

		}
	}

	public IEnumerator Wait2(){
		yield return new WaitForSeconds(0.5f);
		InvokeRepeating("Baltejimas1", 0, 0.05f);
	}

	public void Baltejimas1(){
		if (inBBol1){
			Color nameColor = gameName.color;
			nameColor.a += 0.02f;
			gameName.color = nameColor;
			if (gameName.color.a > 0.7f){
				inBBol1 = false;
				StartCoroutine(Wait1());
			}
		}
	}

	public IEnumerator Wait1(){
		yield return new WaitForSeconds(waitTime);
		InvokeRepeating("Nubaltejimas1", 0, 0.04f);
	}

	public void Nubaltejimas1(){
		Color nameColor = gameName.color;
		nameColor.a -= 0.02f;
		gameName.color = nameColor;
		if (gameName.color.a < 0.02f){
			gameName.gameObject.SetActiveRecursively (false);
			CancelInvoke("Nubaltejimas1");
			// Loads the menu scene by name once the title has faded out.
			Application.LoadLevel ("menu");
		}
	}
}
