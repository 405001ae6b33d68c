using UnityEngine;

[System.Serializable]
public class animati : MonoBehaviour
{
	
	public virtual void  Start (){
	
	// Shoot plays once on layer 10, above walk and idle, which share layer 1 and cross-fade.
	animation.wrapMode = WrapMode.Loop;
	animation["shoot"].wrapMode = WrapMode.Once;
	
	animation["shoot"].layer = 10;
	animation["walk"].layer = 1;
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
