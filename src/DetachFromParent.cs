/*
 * Moves the object under another object found by name at startup. It can also destroy the object
 * after a delay.
 */
using UnityEngine;

[System.Serializable]
public class DetachFromParent : MonoBehaviour {

	public bool SetOtherParent= true;
	public string ParentName= string.Empty;
	public bool destroyAfterSomeTime;
	public int destructionTime= 5;
	private GameObject NewParent;
	
	public virtual void Start() {
		transform.parent= null;
		NewParent= GameObject.Find(ParentName);
		// When SetOtherParent is false the method returns here, so the timed destruction is only
		// scheduled after a reparent.
		if (SetOtherParent) transform.parent= NewParent.transform;
		else return;
		if (destroyAfterSomeTime) Invoke("Destroy", destructionTime);
	}
	
	public virtual void Destroy() {
		Destroy(gameObject);
	}
	
	public virtual void Main() {
	}
}
