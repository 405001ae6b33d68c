/*
 * Each Player entry into this trigger spawns a random track1 prefab at spawnpoint, then shifts the
 * trigger down and ahead.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackGenerator : MonoBehaviour
{
	public float addDistance;
	private int[] turnAngles;
	public float moveDown;
	public GameObject[] track1;
	public Transform spawnpoint;
	public TrackGenerator(){
		addDistance=10;
		moveDown=-10;
		turnAngles=new int[]{0,180};
	}
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Player")){
			CreateNextTrack();
		}
	}
	public virtual void CreateNextTrack ()
	{
		int value= Mathf.Abs(UnityEngine.Random.Range(0,track1.Length));
		// Integer Range excludes its max, so this adds 0 or 180 degrees to spawnpoint's running
		// rotation.
		spawnpoint.Rotate(0,turnAngles[UnityEngine.Random.Range(0,turnAngles.Length)],0);
		Instantiate(track1[value],spawnpoint.position,spawnpoint.rotation);
		transform.Translate(0,moveDown,addDistance);
	}
}
