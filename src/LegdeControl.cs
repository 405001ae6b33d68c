using UnityEngine;

[System.Serializable]
public class LegdeControl : MonoBehaviour {

	public Transform landPoint;

	/// <summary>
	/// When a collider tagged Player enters this trigger, sends it LedgeClimb with landPoint as the
	/// argument.
	/// </summary>
	public void OnTriggerEnter ( Collider other){
		if (other.CompareTag("Player"))
			other.gameObject.SendMessage("LedgeClimb", landPoint);
	}
}
