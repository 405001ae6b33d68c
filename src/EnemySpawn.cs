/*
 * Spawns enemies at set spots when the player enters this trigger, then removes this component so
 * it fires once.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour {
public Transform spawnobject;
public Transform[] spawnspot;
public int numberofEnemiesToBeSpawned = 3;
private int spawnedEnemies;


public void OnTriggerEnter(Collider other) {
	if(other.gameObject.tag=="Player"){
		for(;spawnedEnemies<numberofEnemiesToBeSpawned;spawnedEnemies+=1){
			Instantiate(spawnobject,spawnspot[spawnedEnemies].transform.position, Quaternion.identity);
		}
		destroy();
	}
}
public void destroy(){
	// Destroys only this component, not its GameObject.
	Destroy(this, 0f);
}
}
