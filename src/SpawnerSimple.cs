/*
 * Runs a wave-based enemy spawner for a Unity scene. Each wave is a coroutine named Wave1 through
 * Wave30, chosen by name from WaveCount and dispatched through SendMessage. Live enemies are
 * counted as the direct children of AllEnemies. FixedUpdate copies that count into EnemiesLeft,
 * which gates three things: the once-a-second countdown in TimeCounter, the skip button in OnGUI
 * and the spawn guard at the top of every wave. When the count reaches zero, either the countdown
 * running out or a button press calls WaveManager, which adds a placeholder child, advances
 * WaveCount and dispatches the next wave. Each wave waits TimeBeforeSpawn before every spawn,
 * places the chosen prefab at a random spawn point under AllEnemies, and drops a spawnor instance
 * at the same spot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnerSimple : MonoBehaviour
{
//	Drag your enemy prefab into enemy on Spawn controller in the inspector	
	public GameObject glocker;
	public GameObject shotguner;
	public GameObject suicideShotguner;
	public GameObject lightEnemy;
	public GameObject suicideLight;
	public GameObject heavy;
	public GameObject bucketHead;
	public GameObject jugernaut;
	public GameObject granadierJugernaut;
	public GameObject riotJugernaut;
	public GameObject smawer;
	public GameObject dog;
	public GameObject armedDog;
	public GameObject dogC4;
	
	/// <summary>
	/// FixedUpdate rewrites this text every physics step with the current wave number.
	/// </summary>
	public GUIText WaveText;
	
	/// <summary>
	/// Instantiated under AllEnemies in Start and again on every WaveManager advance, before the
	/// wave is dispatched. As a child it counts toward childCount like any enemy.
	/// </summary>
	public GameObject potatoe;
	
	/// <summary>
	/// Instantiated at each spawn location next to every enemy but never parented under AllEnemies,
	/// so it is never counted in EnemiesLeft.
	/// </summary>
	public GameObject spawnor;
	/// <summary>
	/// Read once at the top of each wave; when false the wave spawns nothing, yet WaveManager has
	/// still advanced WaveCount.
	/// </summary>
	public bool Spawn;
	public Transform[] spawnPoints;//Location of all spawn points
	/// <summary>
	/// Base count that every wave scales: some waves spawn exactly this many, some this plus two,
	/// others a fraction of it per enemy type.
	/// </summary>
	public int amountEnemies = 20;//amount of enemies to spawn
	/// <summary>
	/// The delay comes before each spawn, including the first, so a 20-enemy wave at 0.2 takes
	/// about 4 seconds of scaled game time to finish spawning.
	/// </summary>
	public float TimeBeforeSpawn = .2f;//Time inbetween spawns
	/// <summary>
	/// Its direct child count is the only measure of enemies alive. Anything parented directly
	/// under it, the placeholder included, holds back the next wave.
	/// </summary>
	public Transform AllEnemies;
	/// <summary>
	/// Written by FixedUpdate and WaveManager, so between physics steps it can lag the real child
	/// count.
	/// </summary>
	public int EnemiesLeft;
	public Texture btnTexture;
	/// <summary>
	/// Top-left corner, in GUI pixels, of the 80 by 80 skip button drawn by OnGUI.
	/// </summary>
	public int x = 10;
	public int y = 10;
	public GUIStyle customButton;
	/// <summary>
	/// The value seconds is restored to on every TimeCounter tick where enemies remain or the timer
	/// flag is off.
	/// </summary>
	public int timeBetweenWaves = 15;
	/// <summary>
	/// Starts at 1 so Start dispatches Wave1; WaveManager raises it by one before each later
	/// dispatch.
	/// </summary>
	public int WaveCount=1;
	/// <summary>
	/// Countdown lowered once per TimeCounter tick while the field is clear. It is overwritten with
	/// timeBetweenWaves on any tick where enemies remain.
	/// </summary>
	public int seconds =  15;
	
	/// <summary>
	/// Set by FixedUpdate the first time the field is clear. Nothing in this class sets it back to
	/// false, so from then on the countdown depends on EnemiesLeft alone.
	/// </summary>
	private bool isTimerOn=false;
	
	/// <summary>
	/// Built as "Wave" plus WaveCount, so WaveCount 7 gives "Wave7". SendMessage looks for a method
	/// with exactly that name on the components of this GameObject.
	/// </summary>
	public string waveFunc;
	
	/// <summary>
	/// Dispatches the first wave before the placeholder exists. Wave1's guard therefore sees
	/// whatever EnemiesLeft holds before FixedUpdate first runs: 0 unless it was set in the
	/// inspector. InvokeRepeating with 0 and 1 runs TimeCounter at once and then once a second.
	/// </summary>
	public virtual void Start (){
		waveFunc = "Wave"+WaveCount;
		gameObject.SendMessage(waveFunc, 0);
		
		GameObject clone1;
		// Placeholder copy at the spawner's own position and rotation, parented under AllEnemies,
		// so childCount already includes it when FixedUpdate first runs.
		clone1 = Instantiate(potatoe, transform.position, transform.rotation) as GameObject;
		clone1.transform.parent = AllEnemies.transform;
		
		InvokeRepeating("TimeCounter",0,1);

	}
	
	/// <summary>
	/// Example with timeBetweenWaves 15: once the field is clear, ticks take seconds to 14, 13 and
	/// so on, and the fifteenth tick reaches 0 and calls WaveManager, about 15 seconds after the
	/// last enemy left. Any tick with enemies present, or with the flag still off, restores the
	/// full value, so the countdown starts over whenever an enemy appears.
	/// </summary>
	public virtual void TimeCounter (){
		if(isTimerOn == true && EnemiesLeft == 0)
		{
			seconds--;
			// Testing <= 0 rather than == 0 means a value already at or below zero still triggers
			// WaveManager on the next clear tick.
			if(seconds <=0) WaveManager();
 		}
		
		else seconds = timeBetweenWaves;
 	
	}
	
	
	/// <summary>
	/// Runs every physics step, so EnemiesLeft follows the child count far more often than the
	/// one-second TimeCounter ticks.
	/// </summary>
	public virtual void FixedUpdate (){
		EnemiesLeft = AllEnemies.transform.childCount;
		// Latches the countdown on; the flag is never cleared here, even when enemies return.
		if(EnemiesLeft == 0) isTimerOn = true;
		WaveText.text = "Wave = " + WaveCount;
	}
	
	/// <summary>
	/// The button is drawn only while EnemiesLeft is 0. A click calls WaveManager at once and skips
	/// whatever remains of the countdown; seconds is not touched here.
	/// </summary>
	public virtual void OnGUI(){
		if(EnemiesLeft == 0)
		{
			if(GUI.Button(new Rect(x,y,80,80), btnTexture, customButton))
			{
				WaveManager();
			}
		}
		
	}

	
	/// <summary>
	/// Recounts the children itself rather than trusting EnemiesLeft, so a call from the button or
	/// the timer does nothing if enemies appeared since the last physics step. On an empty field it
	/// adds the placeholder first and then dispatches. EnemiesLeft keeps the 0 it read before the
	/// placeholder was added, and that 0 is what lets the new wave's guard pass.
	/// </summary>
	public virtual void WaveManager()
	{
		EnemiesLeft = AllEnemies.transform.childCount;
		
		if(EnemiesLeft == 0)
		{
			GameObject clone1;
			clone1 = Instantiate(potatoe, transform.position, transform.rotation) as GameObject;
			clone1.transform.parent = AllEnemies.transform;
			
			// Raised before the name is built, so a cleared Wave3 leads to "Wave4".
			WaveCount++;
			waveFunc = "Wave"+WaveCount;
			// With the default SendMessage options, a name no component on this GameObject defines
			// is logged as an error rather than ignored.
			gameObject.SendMessage(waveFunc, 0);
			// Writes the new wave number to the Unity console.
			print (WaveCount);
		}
	}
	
	/// <summary>
	/// Every wave coroutine has this shape: a guard checked once at the start, then loops that each
	/// wait TimeBeforeSpawn, pick a random spawn point, instantiate a prefab there under AllEnemies
	/// and drop a spawnor beside it. Because the guard is read only once, changing Spawn or
	/// EnemiesLeft while the coroutine runs does not stop it. This wave spawns amountEnemies
	/// glockers, 20 by default.
	/// </summary>
	public virtual   IEnumerator  Wave1 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		//enemy will instantiate at chosen spawn location every 
	  		for (var i = 0; i < amountEnemies; i++){
				// The wait is yielded before the spawn, so the first enemy appears TimeBeforeSpawn
				// after dispatch, not immediately.
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = glocker;
				
	   			// Random.Range with int arguments excludes the upper bound, so indices run from 0
	   			// to Length minus 1. With an empty array it returns 0 and the index lookup throws.
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				// Parenting under AllEnemies is what makes each spawned enemy count in EnemiesLeft
				// and hold back the next wave.
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	
	}
	
	/// <summary>
	/// Glockers only, amountEnemies plus 2: 22 by default.
	/// </summary>
	public virtual   IEnumerator  Wave2 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		

	  		for (var i = 0; i < amountEnemies +2; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = glocker;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	/// <summary>
	/// Two groups run back to back. Counts are compared against floats, so fractional products
	/// round up: with amountEnemies 15, size is 4.5 and the loop runs for i = 0 to 4, giving 5
	/// glockers. Shotguners follow, sized at 0.8 of amountEnemies.
	/// </summary>
	public virtual   IEnumerator  Wave3 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.3f; 
			float shotLimit = amountEnemies * 0.8f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = glocker;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		// Starts only after the glocker loop has finished, so the two enemy types never
	 		// interleave.
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = shotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	
	/// <summary>
	/// Shotguners at 0.6 of amountEnemies, then dogs at 0.5; with 20 that is 10 dogs.
	/// </summary>
	public virtual   IEnumerator  Wave4 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.6f; 
			float shotLimit = amountEnemies * 0.5f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = shotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = dog;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	
	/// <summary>
	/// Copies amountEnemies into a local at the start, so changing the field mid-wave leaves this
	/// wave's count alone. Wave1 and Wave2 instead read the field on every loop test. Spawns 20
	/// shotguners by default.
	/// </summary>
	public virtual   IEnumerator  Wave5 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = shotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
		}
	}
	
	/// <summary>
	/// Shotguners only, amountEnemies plus 2: 22 by default.
	/// </summary>
	public virtual   IEnumerator  Wave6 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies + 2; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = shotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
		}
	}
	
	
	
	/// <summary>
	/// Shotguners at 0.3 of amountEnemies, then suicideShotguners at 0.8. With 15, the first group
	/// is 4.5, which rounds up to 5 spawns.
	/// </summary>
	public virtual   IEnumerator  Wave7 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.3f; 
			float shotLimit = amountEnemies * 0.8f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = shotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideShotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	 /// <summary>
	 /// Light enemies at 0.8 of amountEnemies, then exactly one jugernaut. That fixed int count
	 /// does not scale with amountEnemies.
	 /// </summary>
	 public virtual   IEnumerator  Wave8 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.8f; 
			int shotLimit = 1;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = lightEnemy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = jugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	/// <summary>
	/// Light enemies only, exactly amountEnemies of them.
	/// </summary>
	public virtual   IEnumerator  Wave9 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = lightEnemy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
		}
	}
	
	/// <summary>
	/// Light enemies only, amountEnemies plus 2: 22 by default.
	/// </summary>
	public virtual   IEnumerator  Wave10 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies + 2; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = lightEnemy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
		}
	}
	
	
	
	
	/// <summary>
	/// Light enemies at 0.8 of amountEnemies, then suicideLight at 0.4. Both counts are fixed when
	/// the coroutine starts.
	/// </summary>
	public virtual   IEnumerator  Wave11 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.8f; 
			float shotLimit = amountEnemies * 0.4f;
			

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = lightEnemy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideLight;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	
	/// <summary>
	/// Same light-enemy share as Wave11, but the second group of 0.4 is dogC4.
	/// </summary>
	public virtual   IEnumerator  Wave12 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.8f; 
			float shotLimit = amountEnemies * 0.4f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = lightEnemy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = dogC4;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	/// <summary>
	/// Light enemies at 0.6 of amountEnemies, followed by a fixed two jugernauts.
	/// </summary>
	public virtual   IEnumerator  Wave13 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.6f; 
			int shotLimit = 2;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = lightEnemy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = jugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
		}
		
		/// <summary>
		/// Three groups in order: light enemies at 0.2, heavy at 0.4 and suicideLight at 0.3 of
		/// amountEnemies. Each group uses its own loop variable and must finish before the next
		/// begins.
		/// </summary>
		public virtual   IEnumerator  Wave14 (){
			if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.2f; 
			float shotLimit = amountEnemies * 0.4f;
			float shotLimit2 = amountEnemies * 0.3f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = lightEnemy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		
	 		for (var o = 0; o < shotLimit2; o++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideLight;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
		}
		
		/// <summary>
		/// Heavies only, exactly amountEnemies of them, with the count copied at the start.
		/// </summary>
		public virtual   IEnumerator  Wave15 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
		}
	}
	
	/// <summary>
	/// Heavies only, amountEnemies plus 2: 22 by default.
	/// </summary>
	public virtual   IEnumerator  Wave16 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies + 2; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
	
		}
	}
	
	
	/// <summary>
	/// SuicideLight at 0.4, heavy at 0.4, then armedDog at 0.5 of amountEnemies; with 20 the last
	/// group is 10 armed dogs.
	/// </summary>
	public virtual   IEnumerator  Wave17 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.4f; 
			float shotLimit = amountEnemies * 0.4f;
			float shotLimit2 = amountEnemies * 0.5f;


	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideLight;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		
	 		for (var o = 0; o < shotLimit2; o++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = armedDog;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	}
	
	
	/// <summary>
	/// Shotguners at 0.2, heavies at 0.6 and smawers at 0.2 of amountEnemies, spawned in that
	/// order.
	/// </summary>
	public virtual   IEnumerator  Wave18 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.2f; 
			float shotLimit = amountEnemies * 0.6f;
			float shotLimit2 = amountEnemies * 0.2f;


	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = shotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		
	 		for (var o = 0; o < shotLimit2; o++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = smawer;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	}
	
	
	 /// <summary>
	 /// SuicideLight only, exactly amountEnemies of them.
	 /// </summary>
	 public virtual   IEnumerator  Wave19 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideLight;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
		}
	}
	
	/// <summary>
	/// Heavies at 0.8 of amountEnemies, then a fixed two riotJugernauts.
	/// </summary>
	public virtual   IEnumerator  Wave20 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.8f; 
			int shotLimit = 2;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = riotJugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	

	/// <summary>
	/// SuicideShotguners at 0.2, heavies at 0.6 and suicideLight at 0.2 of amountEnemies, in that
	/// order.
	/// </summary>
	public virtual   IEnumerator  Wave21 (){
	if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.2f; 
			float shotLimit = amountEnemies * 0.6f;
			float shotLimit2 = amountEnemies * 0.2f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideShotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		
	 		for (var o = 0; o < shotLimit2; o++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideLight;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	}
	
	/// <summary>
	/// Heavies then bucketHeads, each at 0.5 of amountEnemies. With 20 that is 10 plus 10. With 15
	/// each group is 7.5 and rounds up to 8, so 16 spawns in total, one more than amountEnemies.
	/// </summary>
	public virtual   IEnumerator  Wave22 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.5f; 
			float shotLimit = amountEnemies * 0.5f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = bucketHead;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	
	/// <summary>
	/// BucketHeads only, exactly amountEnemies of them.
	/// </summary>
	public virtual   IEnumerator  Wave23 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = bucketHead;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	}
	

/// <summary>
/// BucketHeads only, amountEnemies plus 2: 22 by default.
/// </summary>
public virtual   IEnumerator  Wave24 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		int amtEnemies = amountEnemies + 2; 
			
	  		for (var i = 0; i < amtEnemies; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = bucketHead;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	}
	
	/// <summary>
	/// BucketHeads at 0.8 of amountEnemies, then dogC4 at 0.5; with 20 the second group is 10.
	/// </summary>
	public virtual   IEnumerator  Wave25 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.8f; 
			float shotLimit = amountEnemies * 0.5f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = bucketHead;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = dogC4;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	

	
	/// <summary>
	/// BucketHeads at 0.4 and heavies at 0.4 of amountEnemies, then a fixed three
	/// granadierJugernauts.
	/// </summary>
	public virtual   IEnumerator  Wave26 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.4f; 
			float shotLimit = amountEnemies * 0.4f;
			int shotLimit2 = 3;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = bucketHead;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = heavy;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		
	 		for (var o = 0; o < shotLimit2; o++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = granadierJugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	}
	
	public virtual   IEnumerator  Wave27 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		// The extra 1 is added after scaling. With 20 this gives 11 bucketHeads and then 10
	 		// suicideShotguners. With 15 the values are 8.5 and 7.5, so 9 and 8 spawns.
	 		float size = amountEnemies * 0.5f + 1; 
			float shotLimit = amountEnemies * 0.5f;
			
	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = bucketHead;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}

	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = suicideShotguner;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	
	/// <summary>
	/// BucketHeads at 0.6 of amountEnemies, then a fixed three riotJugernauts.
	/// </summary>
	public virtual   IEnumerator  Wave28 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.6f; 
			int shotLimit = 3;
			
	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = bucketHead;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}

	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = riotJugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	/// <summary>
	/// Jugernauts then riotJugernauts, each at 0.5 of amountEnemies: 10 of each with 20.
	/// </summary>
	public virtual   IEnumerator  Wave29 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.5f; 
			float shotLimit = amountEnemies * 0.5f;
			
	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = jugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
	 		
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = riotJugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
		}
	}
	
	
	/// <summary>
	/// Jugernaut, granadierJugernaut and riotJugernaut groups, each at 0.4 of amountEnemies. This
	/// is the highest wave number defined in this class, so the "Wave31" that WaveManager builds
	/// next reaches a method only if another component on this GameObject defines it.
	/// </summary>
	public virtual   IEnumerator  Wave30 (){
		if(Spawn == true && EnemiesLeft == 0) {		
	 		float size = amountEnemies * 0.4f; 
			float shotLimit = amountEnemies * 0.4f;
			float shotLimit2 = amountEnemies * 0.4f;

	  		for (var i = 0; i < size; i++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = jugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
	
	 		for (var j = 0; j < shotLimit; j++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = granadierJugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation); 
	 		}
	 		
	 		for (var o = 0; o < shotLimit2; o++){
				yield	return new  WaitForSeconds ( TimeBeforeSpawn);
				
	   			var localEnemy = riotJugernaut;
				
	   			var spawnLocation = spawnPoints[Random.Range(0, spawnPoints.Length)];
				var clone = Instantiate(localEnemy, spawnLocation.position,spawnLocation.rotation) as GameObject;
				clone.transform.parent = AllEnemies.transform;
				
					//instantiate spawnor
					Instantiate(spawnor, spawnLocation.position, spawnLocation.rotation);
	 		}
		}
	}
	
	/// <summary>
	/// Empty, and nothing in this class calls it.
	/// </summary>
	public virtual   void  Main (){}
}
