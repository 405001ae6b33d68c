/*
 * When ApplyDamage is called, picks a random clip and plays it unless the audio source is already
 * playing.
 */
using UnityEngine;

[System.Serializable]
public class BulletFlyBySound : MonoBehaviour {

	public AudioClip[] sounds;
	
	public virtual void ApplyDamage(float damage) {
		AudioClip sound= sounds[Random.Range(0, sounds.Length)];
		if (!audio.isPlaying) {
			audio.clip= sound;
			audio.Play();
		}
	}
	
	public virtual void Main() {
	}
}
