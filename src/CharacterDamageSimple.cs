/*
 * Tracks hit points from ApplyDamage calls and, on reaching zero, replaces the object with an
 * optional dead replacement posed to match it.
 */
using UnityEngine;

[System.Serializable]
public class CharacterDamageSimple : MonoBehaviour {
	public float hitPoints= 100;
	public Transform deadReplacement;
	public AudioClip dieSound;
	
	public virtual void ApplyDamage (float damage) {
		if (!(hitPoints > 0)){
			return;
		}
		hitPoints -= damage;
		// Once hitPoints is at or below zero, later hits return early, so Detonate runs once: 100
		// hp taking 30 four times dies on the fourth hit at -20.
		if (!(hitPoints > 0)){
			Detonate();
		}
	}
	
	public virtual void Detonate () {
		// Destroy is deferred to the end of the frame, so transform is still readable below.
		Destroy(gameObject);
		if (dieSound){
			AudioSource.PlayClipAtPoint(dieSound, transform.position);
		}
		if (deadReplacement){
			Transform dead= (Transform)Instantiate(deadReplacement, transform.position, transform.rotation);
			CopyTransformsRecurse(transform, dead);
		}
	}
	
	public static void CopyTransformsRecurse (Transform src, Transform dst) {
		dst.position= src.position;
		dst.rotation= src.rotation;
		foreach (Transform child in dst){
			var curSrc= src.Find(child.name);
			if (curSrc){
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}
}
