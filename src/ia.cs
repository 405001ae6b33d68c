/*
 * Puts the attached rigidbody to sleep when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class ia : MonoBehaviour {

	public virtual void Start() {
		rigidbody.Sleep();
	}
	
	public virtual void Main() {
	}
}
