using System;
using UnityEngine;

[System.Serializable]
public class WalkAnimationPlay : MonoBehaviour
{
	public virtual void  Update (){
		// Runs every frame and needs an Animation component holding a clip named walk.
		animation.Play("walk");
	}
}
