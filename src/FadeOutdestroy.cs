/*
 * Fades every child renderer's material toward transparency in steps every 0.2 seconds, starting
 * at once. It destroys the object when fader is no longer positive.
 */
using UnityEngine;

[System.Serializable]
public class FadeOutdestroy : MonoBehaviour {

	public float fadeAmount= 0.1f;
	public float fader= 1f;
	
	public virtual void Start() {
		InvokeRepeating("FadeOut", 0, 0.2f);
	}
	
	public virtual void FadeOut() {
		fader -= fadeAmount;
		foreach (Renderer childRenderer in GetComponentsInChildren(typeof(Renderer))) {
			Color color= childRenderer.material.color;
			color.a= fader;
			childRenderer.material.color= color;
		}
		// With the defaults, fader drops by 0.1 per step, so the object goes in about ten steps.
		if (!(fader > 0)) Destroy(gameObject);
	}
	
	public virtual void Main() {
	}
}
