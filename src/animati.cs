using UnityEngine;

[System.Serializable]
public class animati : MonoBehaviour
{
	
	public virtual void  Start (){
	
	// Shoot plays once on layer 10, above walk (2) and idle (1), overriding them.
	animation.wrapMode = WrapMode.Loop;
	animation["shoot"].wrapMode = WrapMode.Once;
	
	animation["shoot"].layer = 10;
	animation["walk"].layer = 2;
	animation["idle"].layer = 1;
	
	animation.Stop();
	
	}
	
	public virtual void  Update (){
	
	if (Mathf.Abs(Input.GetAxis("Vertical")) > 0.1f){
		animation.CrossFade ("walk");	}
	else {
		animation.CrossFade ("idle");
	}
	
	if (Input.GetButtonDown("Fire1")){ 
		animation.CrossFade ("shoot");
	}
	}
}
