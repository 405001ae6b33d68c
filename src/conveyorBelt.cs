/*
 * At startup, adds an Animation component to agl and builds a looping clip that scrolls the main
 * texture's vertical offset of its material.
 */
using UnityEngine;

[System.Serializable]
public class conveyorBelt : MonoBehaviour {

	public float scrollSpeed=0.1f;
	public GameObject agl;
	private Material mat;
	
	
	public virtual void Start() {
		mat = agl.renderer.material;
		Animation animationBind= (Animation)agl.AddComponent(typeof(Animation));
		AnimationClip clip= new AnimationClip();
		clip.name= "test";
		// The offset goes from 0 to 1 over 1/scrollSpeed seconds, so 0.1 gives a 10-second cycle.
		// scrollSpeed must be nonzero, and agl needs a renderer.
		clip.SetCurve("",typeof(Material),"_MainTex.offset.y",AnimationCurve.Linear(0,0,1/scrollSpeed,1));
		animationBind.AddClip(clip,clip.name);
		animationBind.wrapMode= WrapMode.Loop;
		animationBind.Play(clip.name);
	}
	
	public virtual void Main() {
	}
}
