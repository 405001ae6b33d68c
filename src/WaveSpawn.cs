/*
 * Spawns enemy waves at random spawn points and moves to the next wave after a countdown. Start
 * launches the wave picked by the static wave number. SpawnEnemies spawns ten enemies for a Kill
 * wave, counting them in the static enemyCounter, or spawns without end for a Timed wave. Update
 * starts the Timer countdown when enemyCounter is 5 or 12 and nothing is spawning, and Timer then
 * calls UpdateWave to launch the next wave. OnGUI shows the count, the wave number and the seconds
 * left.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaveSpawn : MonoBehaviour
{
	public bool onetime = true;

	public Wave[] waves;
	public Transform[] spawnPoints;
	public int totalWaves;

	public static float waveWait;
	public static float spawnWait;

	public float waveWaitTime;

	public static bool win;
	public static int wave = 1;
	public static int score;

	public static int incrimentAll;
	public int incriment = 5;

	public static int enemyCounter;
	int waveIndex;

	int defaultSpawnNum = 5;

	public int waveNumber;

	public static GameObject[] enemies;

	public bool isSpawning; 

	// Use this for initialization
	public virtual void  Start () 
	{
		totalWaves = waves.Length;
		// wave counts from 1 and the waves array from 0, so wave 1 selects waves[0].
		waveIndex = wave  - 1;
		waveNumber = waveIndex + 1;

		waveWait = waveWaitTime;

		incrimentAll = incriment;
		score = 0;

		StartCoroutine(SpawnEnemies(waves[waveIndex]));
	}
    
    public virtual void  FixedUpdate ()
	{
		enemies = GameObject.FindGameObjectsWithTag("enemy");
		// Checked every physics step; while fewer than five tagged enemies exist, Enemies is
		// scheduled two seconds later.
		if(enemies.Length < defaultSpawnNum)
			Invoke("Enemies", 2);
    }

	public virtual void Enemies()	
	{
		// Extra spawning happens only when onetime is false and no wave is spawning, using the
		// enemies array from the latest FixedUpdate.
		if(!onetime)
			if(enemies.Length < defaultSpawnNum && !isSpawning)
				StartCoroutine(SpawnEnemies(waves[waveIndex]));
	}

	public virtual IEnumerator SpawnEnemies (Wave wave)
	{	
		isSpawning = true;
		if(wave.waveType.ToString() == "Kill")
		{
		// A Kill wave spawns ten enemies, one every wave.spawnWait seconds, each counted so Update
		// can see 5 and 12.
		int spawnNum = 10;
		for (int i = 0; i < spawnNum; i ++) 
		{
			yield return new WaitForSeconds (wave.spawnWait);
			GameObject enemy = wave.enemies [Random.Range(0, wave.enemies.Length)];
			Transform spawn = spawnPoints [Random.Range(0, spawnPoints.Length)];
			Instantiate(enemy, spawn.position, spawn.rotation);
			enemyCounter++;
		}
		}
		if(wave.waveType.ToString() == "Timed")
		{
		for(int i = 0; i < Mathf.Infinity; i++)
		{
			yield return new WaitForSeconds (wave.spawnWait);
			GameObject go = wave.enemies [Random.Range(0, wave.enemies.Length)];
			Transform gp = spawnPoints [Random.Range(0, spawnPoints.Length)];
			Instantiate(go, gp.position, gp.rotation);
		}
		}
		isSpawning = false;
	}

	public int m;

	public virtual void  Awake ()
	{
		// m holds the countdown seconds, truncated from waveWaitTime.
		m = (int) waveWaitTime;
	}

	public bool updatingWave;

	//updates the wave
	public virtual void  UpdateWave()
	{

		if (updatingWave) 
			if(doneCountdown == true && waveNumber < totalWaves)
			{
				waveIndex++;
				waveNumber++;
				StartCoroutine(SpawnEnemies(waves[waveIndex]));
				updatingWave = false;
				createWave = false;
				doneCountdown = true;
			}
	}

	public bool countDown;
	public bool timing;
	public bool createWave;
	public bool doneCountdown;
	public bool doneTiming;
	public bool timer;
	public virtual IEnumerator Timer()
	{
		if(timer)
		{
		m = (int) waveWaitTime;
		// Counts from waveWaitTime down to -1 in one-second steps, so a waveWaitTime of 5 takes 6
		// seconds.
		while( m > -1) //1 second countdown
		{
			yield return new WaitForSeconds(1);
			m--;
			
		}
			timer = false;
			doneCountdown = true;
			ResetM();
			UpdateWave();
		}
	}

	public virtual void ResetM()
	{
		m = (int) waveWaitTime;
	}

	// Update is called once per frame
	public virtual void Update () 
	{
		//update wave if certain num of enemies are alive
		// The countdown starts once; when it is done, Timer updates the wave.
		if((enemyCounter == 5 && isSpawning == false || enemyCounter == 12 && isSpawning == false) && !updatingWave)
		{
			// Setting updatingWave stops this block from starting another Timer on later frames
			// until UpdateWave clears it.
			updatingWave = true;
			timer = true;
			doneCountdown = false;
			StartCoroutine(Timer());
			UpdateWave();
		}
	}
    

	public virtual void  OnGUI ()
	{
			GUI.Box(new Rect(100, 50, 200, 200), "Enemies: " + enemyCounter.ToString() + "\nWave: " + waveNumber.ToString());
			if(updatingWave == true )
			{
				GUI.Box (new Rect (500, 200, 100, 50), ("Wave In: " + m.ToString()));
			}
	}
}
