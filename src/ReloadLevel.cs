/*
 * Draws a Play Again button that loads the first scene in the build.
 */
using UnityEngine;

[System.Serializable]
public class ReloadLevel : MonoBehaviour {

	public virtual void OnGUI() {
		if (GUI.Button(new Rect(100, 100, 100, 50), "Play Again")) Application.LoadLevel(0);
	}
	
	public virtual void Main() {
	}
}
