using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MachineGun : MonoBehaviour
{
	public bool isPlayer = false;
	public bool shotgun = false;
	public bool machinegun = false;
	bool tracersOn = false;
	public int shotgunPellets = 7;
	public float range = 100f;
    public  float fireRate = 0.05f;
    public  float force = 10.0f;
    public  float damage = 5.0f;
    public  int bulletsPerClip = 40;
    public  int clips = 20;
    public  float reloadTime = 0.5f;

    public  int rotate = 90; //set 90 for proper rotation

    public  ParticleEmitter metalParticles;
	public  ParticleEmitter bloodParticles;
	public  ParticleEmitter dirtParticles;
	public  GameObject father;
	public  GUITexture  hitTexture;
	public  AudioClip hitAudio;
	public  Renderer muzzleFlash;	
	
	// bullet tracers
	public GameObject bulletPrefab;
	public Transform  spawnPoint;
	
	// Audio for hitting/damaging target
    private AudioSource hitAudioSource;
    private int bulletsLeft;
    private float nextFireTime;

	/// <summary>
	/// Frame of the last shot. Update shows the muzzle flash only while frameCount still equals it.
	/// </summary>
	private int m_LastFrameShot = -1;
	
    public virtual void  Start (){
        if (father){
        	audio.volume = 0.8f;
        }
        	
    	if (isPlayer) {
            // Player weapons need hitTexture assigned. It stays hidden until HitBlink shows it.
            hitTexture.gameObject.active = false;
        } 
           
        // Emitters only burst through Emit() at hit points, never continuously.
        if (metalParticles != null)
        	metalParticles.emit = false;
        
        if (dirtParticles != null)
        	dirtParticles.emit = false;
            
        if (bloodParticles != null)
        	bloodParticles.emit = false;

        bulletsLeft = bulletsPerClip;                       

       
        // Only the player gets a hit source, and HitBlink, which plays it, only runs for the
        // player.
        if (isPlayer)
		        hitAudioSource = AddAudio (hitAudio, false, false, 1.0F);
    }
    
		public virtual AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol){
			AudioSource newAudio = (AudioSource) gameObject.AddComponent (typeof (AudioSource));
			newAudio.clip = clip;
			newAudio.loop = loop;
			newAudio.playOnAwake = playAwake;
			newAudio.volume = vol; 
			return newAudio;
		}
   
    public virtual void  Update (){
        if (muzzleFlash) {
			if (m_LastFrameShot == Time.frameCount){
				muzzleFlash.enabled = true;
			}
			else{
				muzzleFlash.enabled = false;
				// Turning the script off stops Update until the next shot enables it again.
				// Without a muzzleFlash it never turns off.
				enabled = false;
		
				// Stop looping the shot sound
				if (audio)
					audio.loop = false;
			}   
		}
		// Without a muzzleFlash the shot sound stops looping the same way.
		else if (audio && m_LastFrameShot != Time.frameCount)
			audio.loop = false;
    }
    
    // Draw the raycasting
	public virtual void  OnDrawGizmos (){
		Vector3 transf = transform.TransformDirection(Vector3.forward)*50;
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position, transf);
	}
   
    /// <summary>
    /// If shooting paused longer than fireRate, nextFireTime restarts one frame back, so idle time
    /// is not fired as a burst. For example, fireRate 0.01 with 0.033 s frames gives 4 shots per
    /// frame.
    /// </summary>
    public virtual void  Fire (){
	    // Stays at zero during Reload, and for good once clips run out.
	    if (bulletsLeft == 0) return;
    
       
        // If there is more than one bullet between the last and this frame
        // Reset the nextFireTime       
        if (Time.time - fireRate > nextFireTime) 
            nextFireTime = Time.time - Time.deltaTime;
        
        // Recoil is sent once per call, however many shots the loop fires.
        if (isPlayer == true)
        		BroadcastMessage("Recoil");
        
        // Keep firing until we used up the fire time
    	while( nextFireTime < Time.time && bulletsLeft != 0) {
            if(machinegun == true && shotgun == false) {
	            FireOneShot();
                // Adding fireRate per shot keeps the pace steady across uneven frames.
                nextFireTime += fireRate;
            }
			if(shotgun == true && machinegun == false) {
				FireManyShots();
				nextFireTime += fireRate;
			}
			// Neither mode fires, so the fire time would never be used up
			if (machinegun == shotgun)
				break;
        }
    }
    
    public virtual void  FireOneShot (){
       
			if(audio) 
			{
			  audio.Play();
				// Looping keeps the sound going while shots continue. Update turns looping off on
				// the first frame without a shot.
				audio.loop=true;
		  }
    
        // Calculate the direction and raycast.
        var direction = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        

        if (tracersOn) 
        {
        	Instantiate(bulletPrefab, spawnPoint.position, spawnPoint.rotation);
        }
		
		if (isPlayer == true)
			BroadcastMessage("FireAnim");
	
        // Only hits up to range along this object's forward axis count.
        if(Physics.Raycast(transform.position, direction, out hit, range)) {
        
        	if (hit.rigidbody) 
        		hit.rigidbody.AddForceAtPosition (force * direction, hit.point);
            
            if (isPlayer){
	            if(metalParticles != null && hit.collider.transform.CompareTag("metal")) {
		            // start particle emiter
		            metalParticles.transform.position = hit.point;
		            // Each emitter is shared. It is moved to the hit point and turned so its up
		            // axis follows the surface normal.
		            metalParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					// Emit
		            metalParticles.Emit();
				} 
				
				if(dirtParticles != null && hit.collider.transform.CompareTag("enviroment")) {
		            // start particle emiter
		            dirtParticles.transform.position = hit.point;
		            dirtParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					// Emit
		            dirtParticles.Emit();
				} 
	
				
				if(bloodParticles != null && hit.collider.transform.CompareTag("Enemy")) {
					bloodParticles.transform.position = hit.point;
					bloodParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					bloodParticles.Emit();
					
					StartCoroutine(HitBlink());
				}
				
				if(bloodParticles != null && hit.collider.transform.CompareTag("Player")) {
					bloodParticles.transform.position = hit.point;
					bloodParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					bloodParticles.Emit();
				}
            }
            // Non-player guns hurt anything not tagged Enemy; the player's gun hurts only Enemy.
            if (hit.collider.transform.CompareTag("Enemy") == false)
            	if (isPlayer == false)// do not apply damage if we ourselfs get hit
        		hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);	
        	if (hit.collider.transform.CompareTag("Enemy") == true)
            	if (isPlayer == true) // do not apply damage if they get hit by friendly fire
        		hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);	
        }
        
        // Update the ammo count
        bulletsLeft--;
			        // Re-enables Update so the flash and the looping sound follow this shot.
			        m_LastFrameShot = Time.frameCount;
		    		enabled= true;
        
        // Reload when the clip is empty
        if(bulletsLeft == 0)
        {
	       	// While reloading, bulletsLeft is zero, which blocks Fire.
	       	StartCoroutine(Reload());
        }
    }
    
    /// <summary>
    /// One volley costs one bullet, and each pellet that hits deals full damage.
    /// </summary>
    public virtual void  FireManyShots (){
       
			if(audio) 
			{
			  audio.Play();
				audio.loop=true;
		  }
			
		// Calculate the direction and raycast.
        var direction = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        
        var pos = transform.position;

		// Sent for every gun, player or not.
		BroadcastMessage("FireAnim");

        for(int i = 0; i < shotgunPellets; i++) {  //shoot shotgunPellets random directions
			var randomx = UnityEngine.Random.Range(-0.5F, 0.5F);
			var randomy = UnityEngine.Random.Range(-0.5F, 0.5F);
			
			// Offsets build on the previous pellet's origin along world x and y, so with 7 pellets
			// the last can be up to 3.5 units off.
			pos.y += randomy;
			pos.x += randomx;
			
	        if (tracersOn) 
	        {
	        	Instantiate(bulletPrefab, pos, spawnPoint.rotation);
	        }
	        
	        if(Physics.Raycast(pos, direction, out hit, range)) {
	        	if (hit.rigidbody) {
	        		hit.rigidbody.AddForceAtPosition (force * direction, hit.point);
	        	}
	            if (isPlayer){
		            if(metalParticles != null && hit.collider.transform.CompareTag("metal")) {
			            // start particle emitter
			            metalParticles.transform.position = hit.point;
			            metalParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			            metalParticles.Emit();
					} 
					
					if(dirtParticles != null && hit.collider.transform.CompareTag("enviroment")) {
			            // start particle emitter
			            dirtParticles.transform.position = hit.point;
			            dirtParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			            dirtParticles.Emit();
					} 
		
					
					if(bloodParticles != null && hit.collider.transform.CompareTag("Enemy")) {
			            bloodParticles.transform.position = hit.point;
			            bloodParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			            bloodParticles.Emit();
					
						StartCoroutine(HitBlink());
					}
					
					if(bloodParticles != null && hit.collider.transform.CompareTag("Player")) {
			            bloodParticles.transform.position = hit.point;
			            bloodParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			            bloodParticles.Emit();
					}
	            }
	            if (hit.collider.transform.CompareTag("Enemy") == false)
	            	if (isPlayer == false)// do not apply damage if we ourselfs get hit
	        		hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);	
	        	if (hit.collider.transform.CompareTag("Enemy") == true)
	            	if (isPlayer == true) // do not apply damage if they get hit by friendly fire
	        		hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);	
	        } 
        }
        
        // Update the ammo count
        bulletsLeft--;
        m_LastFrameShot = Time.frameCount;
        enabled= true;
        
        // Reload when the clip is empty
        if(bulletsLeft == 0)
        {
        	StartCoroutine(Reload());
        }
    }
    
    public virtual IEnumerator  Reload (){
        if (isPlayer == true) {
            BroadcastMessage("ReloadAnim");
            BroadcastMessage("ZoomOut");
        }

        // Non-player guns need father assigned, or this call fails.
        if (isPlayer == false)
	        // Enemies can strafe/run away or something when reloading
	        father.BroadcastMessage ("Reloading", 2.0F);

        // The clip is refilled only after the wait.
        yield return new WaitForSeconds(reloadTime);

        // Do we have any clips we can relaod?
        if(clips > 0)
        {
            clips--;
            bulletsLeft = bulletsPerClip;
            AllAmmo();
        }
    }
    
    public virtual float  AllAmmo (){
	    // Counts 30 per spare clip whatever bulletsPerClip is: 20 clips and 12 bullets give 612.
		return clips*30 + GetBulletsLeft();
    }
    
    public virtual int  GetBulletsLeft (){
        return bulletsLeft;
    }
    
    
    // Flash the hit marker and play the hit sound briefly
	public virtual IEnumerator  HitBlink (){
		// Needs hitTexture and hitAudioSource, and both are set up only for the player.
		hitTexture.gameObject.active = true;
			
		// Play sound
		hitAudioSource.Play();
		
		yield return new WaitForSeconds (.1F);

		hitTexture.gameObject.active = false;
		
	}
}
