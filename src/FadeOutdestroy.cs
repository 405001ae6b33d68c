using UnityEngine;

[System.Serializable]
public class FadeOutdestroy : MonoBehaviour {

	public float fadeAmount= 0.1f;
	public float fader= 1f;
	
	public virtual void Start() {
		// Every 0.2 s the alpha drops by fadeAmount. With the defaults the object is removed after
		// about ten steps, roughly 2 s.
		InvokeRepeating("FadeOut", 0, 0.2f);
	}
	
	public virtual void FadeOut() {
		fader -= fadeAmount;
		int i= 0;
		Component[] tempcs= GetComponentsInChildren(typeof(Renderer));
		for (int cs= tempcs.Length;i < cs;i++) {
			float tempFloat= fader;
			Color tempColor= ((Renderer)tempcs[i]).renderer.material.color;
			float tempColor_a;
			// Alpha is replaced by fader for every child renderer, whatever each renderer's own
			// alpha was.
			tempColor.a=tempColor_a= tempFloat;
			Color tempColor2;
			((Renderer)tempcs[i]).renderer.material.color=tempColor2= tempColor;
		}
		if (!(fader > 0)) Destroy(gameObject);
	}
	
	public virtual void Main() {
	}
}
