/*
 * Spawns a burst of physics objects and manages the particles they emit. On Awake it reads the
 * particle lifetime from the attached emitter and creates turtleCount rigidbody objects at this
 * position. Each object gets a TurtleManager one frame later, which is handed this manager, a
 * child count, lifetime, direction and force. Burst emits particles from the shared emitter, and
 * the whole object destroys itself once those particles are gone.
 */
using UnityEngine;
using System.Collections;

public class ExplosionManager : MonoBehaviour{
	// turtles
	public int turtleCount = 5;
	public float turtleCountMulti = 0.5f;
	public int maxRecursions = 3;
	public float turtleLife = 2.0f;
	public float turtleLifeRndPct = 0.25f;
	public float turtleLifeMulti = 1.0f;
	public float turtleForce = 10.0f;
	public Vector3 turtleDirection = Vector3.up;
	public float tutleDirectionRndAngle = 90.0f;
	public float turtleDirRndMulti = 0.5f;
	public Vector3 turtleGravity = new Vector3(0, -1, 0);

	// particles
	public float pSizeMin = 0.3f;
	public float pSizeMax = 0.8f;

	// attrs
	int turtleIndex = 0;

	float pLife;

	void Awake(){
		
		// Read once here, so every particle from Burst gets this same energy, whatever the
		// particle size.
		pLife = particleEmitter.minEnergy;

		// spawn turtles
		for(int i = 0; i < turtleCount; i++)
			SpawnTurtle(
				transform.position, 
				turtleDirection, 
				tutleDirectionRndAngle, 
				(int)(turtleCount * turtleCountMulti),
				turtleForce,
				1,
				turtleLife + Random.Range(-turtleLifeRndPct, turtleLifeRndPct)
			);

		StartCoroutine(CheckParticles());
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Burst(Vector3 _pos, int _pCount, float _lifeFactor){

		Color _pColor = Color.white;
		for(int i = 0; i < _pCount; i++){

			// The random direction is normalised, then scaled, so a lifeFactor of 1 gives a speed
			// of 0.2.
			Vector3 _pVel = new Vector3(
				Random.Range(-1.0f, 1.0f),
				Random.Range(-1.0f, 1.0f),
				Random.Range(-1.0f, 1.0f)
			).normalized * _lifeFactor * 0.2f;

			// With a lifeFactor of 1, sizes range from 0.3 * 1.2 = 0.36 to 0.8 * 1.2 = 0.96.
			float _pSize = Random.Range(pSizeMin, pSizeMax) * (_lifeFactor + 0.2f);

			particleEmitter.Emit(_pos, _pVel, _pSize, pLife, _pColor);
		}
	}

	public IEnumerator CheckParticles(){

		// The first wait gives the emitter time to hold particles; otherwise an empty count would
		// destroy the object at once.
		yield return new WaitForSeconds(1);

		while(particleEmitter.particleCount > 0)
			yield return null;

		Destroy(gameObject);
	}

	public void SpawnTurtle(
			Vector3 _pos, Vector3 _dir, float _dirRnd, 
			int _childCount, float _force,
			int _ri, float _life){

		GameObject _turtle = new GameObject("turtle" + turtleIndex);
		_turtle.transform.position = _pos;

		_turtle.AddComponent<Rigidbody>();
		_turtle.rigidbody.drag = 0.5f;
		_turtle.rigidbody.useGravity = false;
		
		StartCoroutine(InitTurtle(_turtle, _dir, _dirRnd, _childCount, _force, _ri, _life)); // need to wait after Awake
		turtleIndex++;
	}

	public IEnumerator InitTurtle(GameObject _turtle, Vector3 _dir, float _dirRnd, int _childCount, float _force, int _ri, float _life){
		yield return null; // wait one frame

		// The component is added by its type name, and Init gets this object's own
		// ExplosionManager.
		TurtleManager turtleMgr = (TurtleManager)_turtle.AddComponent("TurtleManager");
		turtleMgr.Init((ExplosionManager)transform.GetComponent("ExplosionManager"), _childCount, _life, _dir, _dirRnd, _force, _ri);
	}
}
