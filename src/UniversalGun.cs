using UnityEngine;
using System.Collections;

///A weapon class that shoots bullets.
[System.Serializable]
[AddComponentMenu ("Shooter Engine/Weapon/Universal Gun")]
public class UniversalGun : MonoBehaviour {
	/// The object to be instantiated as bullets.
	public GameObject[] bullet = new GameObject[1];
	/// The Light component attached to this object which will be activated on each shot.
	public Light lightFlash;
	/// The Renderer component attached to this object which will be activated on each shot.
	public Renderer muzzleFlash;
	/// A prefab containing particle emitters which will be activated when firing.
	public GameObject particleEffect;
	/// Sound played on each shot.
	public AudioClip shotNearSound;
	/// This sound will replace shotNearSound if the listener is too far away from the gun.
	public AudioClip shotFarSound;
	/// Any sound further away from the object than specified here will be substituted by shotFarSound.
	public float farSoundStartDist=6;
	/// Sound played when the gun is out of bullets and fire button is pressed.
	public AudioClip emptySound;
	/// Sound played when reloading.
	public AudioClip reloadSound;
	/// Fire mode of the gun.
	public BurstMode burstMode = BurstMode.Auto;
	/// If true, it will be able for players to change from single to burst to auto mode without reloading.
	public bool switchModes=true;
	/// Delay in seconds between two shots.
	public float fireRate=0.1f;
    /// Forward bullet velocity in units per second.
	public float bulletSpeed=20.0f;
    /// How many bullets can be fired before needing to reload.
	public int bulletsPerClip=30;
	/// How many bullets I left in this weapon.
	public int bulletsLeft;
	/// How many clips do you have.
	public int clips=20;
	/// How many seconds does it take for attached GameObjects to reset.
	public float shotTime=0.1f;
	/// Delay in seconds before a shot is fired.
	public float shotDelay;
	/// How many seconds it takes to reload.
	public float reloadTime=2.0f;
	/// Item that acts as a target when alligning sights.
	public Transform sightTarget;
	/// Texture of scope uses when target sights on this weapon.
	public Texture scopeTexture;
	/// Camera's field of view while sights are on.
	public float scopeFOV = 7.5f;
	/// Position and direction from which empty hulls are thrown.
	public Transform throwPos;
	/// Empty hull object to be thrown out when firing every bullet.
	public Rigidbody emptyHull;
	/// Determines hull speed.
	public float hullSpeed = 3f;
	/// Maximum torque gives to the hull when it is ejected.
	public float hullTorque = 15f;
	/// Left arm object position
	public Transform leftArmPos;
	/// Base weapon inaccuracy.
	public float baseInaccuracy=0.5f;
	/// Determines how much weapon inaccuracy increases from firing.
	public float inaccuracyIncreaseOverTime=0.03f;
	/// Maximum weapon inaccuracy.
	public float maximumInaccuracy=2.0f;
	/// Weapon inaccuracy. Do not change this value in the editor.
	public float inaccuracy;
	/// The range by which recoil will change over the time.
	public Vector2 recoil=new Vector2(0.5f,0.5f);
	public Vector2 recoilOffset=new Vector2(0,-1);
	/// Whether uses in scope and therefore disable crosshair.
	[HideInInspector]public bool inScope;
	/// Whether we are firing right now or not.
	[HideInInspector]public bool shoot;
	/// <summary>
	/// FireOneShot stamps this with the frame a bullet spawned. LateUpdate shows the flash and
	/// plays the sound only on that frame. Starting at -1 means no flash before the first shot.
	/// </summary>
	[HideInInspector]public int m_LastFrameShot=-1;
	[HideInInspector]public float nextFireTime = 0.0f;
	
	private Transform t;
	private Rigidbody rb;
	private FPSCamera fpsCam;
	private TPSCamera tpsCam;
	private TPSAnimation tpsAnim;
	private CharacterController controller;
	private ParticleEmitter[] childEmitters;
	private int count;
	private float lastFireTime;
	private bool effectActive=true;
	private bool busy;
	private Quaternion currentRotation;
	private bool emptyAudio;
	private float vol;
	
	/// <summary>
	/// Body, cameras, animation and controller are looked up on the root object, and any of them
	/// may be missing.
	/// </summary>
	public void Awake () {
		t = transform;
		rb = t.root.GetComponent<Rigidbody>();
		fpsCam = t.root.GetComponentInChildren<FPSCamera> ();
		tpsCam = t.root.GetComponentInChildren<TPSCamera> ();
		tpsAnim = t.root.GetComponent<TPSAnimation> ();
		controller = t.root.GetComponent<CharacterController>();
        if (particleEffect != null) {
			childEmitters = particleEffect.GetComponentsInChildren<ParticleEmitter>();
        	SetSpecialEffectActive(false);
		}
		// Rest rotation, restored after each inaccuracy tilt.
		currentRotation = t.localRotation;
		inaccuracy = baseInaccuracy;
		vol=audio.volume;
	}
	
	public void LateUpdate () {
		if(switchModes && Input.GetButtonDown("BurstMode")){
			if(burstMode==BurstMode.Single)burstMode=BurstMode.Burst;
			else if(burstMode==BurstMode.Burst)burstMode=BurstMode.Auto;
			else if(burstMode==BurstMode.Auto)burstMode=BurstMode.Single;
		}
		if (Time.frameCount == m_LastFrameShot) {
			count++;
			if (lightFlash != null)lightFlash.enabled = true;
			if (particleEffect != null)SetSpecialEffectActive(true);
			if (muzzleFlash != null) {
				muzzleFlash.transform.localRotation = Quaternion.AngleAxis (Random.value * 360, Vector3.forward);
				muzzleFlash.enabled = true;
			}
			
			// Play sound
			if (Vector3.Distance(Camera.main.transform.position,transform.position) >= farSoundStartDist) {
				if (shotFarSound != null)audio.PlayOneShot(shotFarSound);
			} else {
				if (shotNearSound != null) audio.PlayOneShot(shotNearSound);
			}
		} else {
			if(lightFlash != null)lightFlash.enabled = false;
			if(particleEffect != null)SetSpecialEffectActive(false);
			if(muzzleFlash != null)muzzleFlash.enabled = false;

	        // nextFireTime minus fireRate is the last shot's time, so shoot stays true for
	        // shotTime after it. At the defaults it clears once more than 0.1 s has passed.
	        if((Time.time+fireRate-nextFireTime)>shotTime){//if the shot time has passed
					shoot=false;
			}
		}


		// Time.time is constant within a frame, so this only matches when Fire was called this
		// frame, meaning the trigger is held.
		if(Time.time==lastFireTime){
			// Spread grows only while a shot is within its fire-rate window and not in Single
			// mode. It rises 0.03 per frame, capped at maximumInaccuracy.
			if(!(nextFireTime<Time.time) && burstMode!=BurstMode.Single){
				inaccuracy+=inaccuracyIncreaseOverTime;
				if(inaccuracy>=maximumInaccuracy){
					inaccuracy=maximumInaccuracy;
				}
			}
			// The empty click plays once per trigger hold, not every frame.
			if(!emptyAudio && bulletsLeft==0 && !busy){
				if(emptySound!=null){
					audio.PlayOneShot(emptySound,0.3f);
				}
				emptyAudio=true;
			}
		}else{
			count=0;
			emptyAudio=false;
			// Spread recovers three times faster than it grows. At the defaults it goes from 2.0
			// to 0.5 in 17 frames.
			inaccuracy-=(inaccuracyIncreaseOverTime*3);
			if (inaccuracy <= baseInaccuracy) {					 
				inaccuracy= baseInaccuracy;
			}
		}
	}
	
	/// Method for attempting to fire a shot.
	public IEnumerator Fire () {
		if(bulletsLeft==0 && clips==0){
			SendMessageUpwards ("GunIsEmpty", SendMessageOptions.DontRequireReceiver);
		}else if(bulletsLeft==0 && clips>0){
			// Lets the last shot's effects finish before the reload starts.
			if(Time.time < nextFireTime + shotTime){
				yield return new WaitForSeconds(shotTime+0.3f);
			}
			StartCoroutine (Reload ());
		}else if (!busy) {
			// count is the shots already fired in this hold, which caps Single and Burst.
			if (burstMode == BurstMode.Single && count >= 1){
				SendMessageUpwards("GunIsEmpty", SendMessageOptions.DontRequireReceiver);
			}else if (burstMode == BurstMode.Burst && count >= 3){
				SendMessageUpwards("GunIsEmpty", SendMessageOptions.DontRequireReceiver);
			}else if(Time.time > nextFireTime && bulletsLeft > 0){
				StartCoroutine(FireOneShot());
				// Set when the shot is started, so shotDelay does not lengthen the fire rate.
				nextFireTime = Time.time + fireRate;
			}
		}	
		lastFireTime=Time.time;
	}
	
	public IEnumerator FireOneShot () {
		shoot=true;
		if(shotDelay>0) yield return new WaitForSeconds(shotDelay);
		Vector2 random=new Vector2();
		if (fpsCam != null) {
			// Random kick between recoil and its negative, added to the fixed recoilOffset.
			random = new Vector2(Random.Range(recoil.x, -recoil.x), Random.Range(recoil.y, -recoil.y));
			fpsCam.inertialX += recoilOffset.x + random.x;
			fpsCam.inertialY += recoilOffset.y + random.y;
		}
		if(tpsCam != null){
			// Third-person recoil applies only outside third-person view or while aiming down
			// sights.
			if(!tpsCam.startThirdPerson || TPSCamera.downSight){
				random = new Vector2(Random.Range(recoil.x, -recoil.x), Random.Range(recoil.y, -recoil.y));
				tpsAnim.x += recoilOffset.x + random.x;
				tpsAnim.y += recoilOffset.y + random.y;
			}
		}
		// Each non-null entry spawns its own projectile, so several entries fire a spread.
		for (int i = 0 ; i < bullet.Length ; i++) {
			if(bullet[i] != null){
				// Tilts up to ±inaccuracy/2 degrees per axis. The rotation is reset after each
				// bullet so tilts don't add up.
				t.Rotate(Random.Range(-0.5f,0.5f)*inaccuracy, Random.Range(-0.5f,0.5f)*inaccuracy, 0);
				if (bullet[i].rigidbody != null) {
					Rigidbody instantiatedProjectile = Spawner.Spawn(bullet[i],t.position,t.rotation).GetComponent<Rigidbody>();
					if(rb != null){
						// The shooter's velocity is added so bullets keep pace with a moving
						// shooter.
						instantiatedProjectile.velocity = rb.GetPointVelocity(t.position)+t.TransformDirection(0,0,bulletSpeed);
					}else if(controller != null){
						instantiatedProjectile.velocity = controller.velocity+t.TransformDirection(0,0,bulletSpeed);
					}else{
						instantiatedProjectile.velocity = t.TransformDirection(0,0,bulletSpeed);
					}
					// Stops the projectile hitting its own shooter.
					Physics.IgnoreCollision(instantiatedProjectile.collider, t.root.collider);
				} else {
					Spawner.Spawn(bullet[i],t.position,t.rotation);
				}
				t.localRotation=currentRotation;
			}
		}
		if (emptyHull != null) {
			Rigidbody instantiatedHull = Spawner.Spawn(emptyHull.gameObject,throwPos.position,throwPos.rotation).GetComponent<Rigidbody>();
			if(rb != null){
				// Ejection speed is 0.8 to 1.25 times hullSpeed, for example 2.4 to 3.75 at the
				// default 3.
				instantiatedHull.velocity = rb.GetPointVelocity(throwPos.position)+throwPos.TransformDirection(0,0,Random.Range(0.8f, 1.25f)*hullSpeed);
			}else if(controller != null){
				instantiatedHull.velocity = controller.velocity+throwPos.TransformDirection(0,0,Random.Range(0.8f, 1.25f)*hullSpeed);
			}else{
				instantiatedHull.velocity = throwPos.TransformDirection(0,0,Random.Range(0.8f, 1.25f)*hullSpeed);
			}
			// Spin is capped at twice hullTorque. The applied torque is 0.5 to 2 times hullTorque
			// about the local Y axis.
			instantiatedHull.maxAngularVelocity=hullTorque*2;
			instantiatedHull.AddRelativeTorque(0, -Random.Range(0.5f, 2)*hullTorque,0);
			Physics.IgnoreCollision(instantiatedHull.collider, t.root.collider);
		}
		// Counted after shotDelay, so the spawn frame and the effects frame match.
		bulletsLeft--;
		m_LastFrameShot = Time.frameCount;
	}
	
	public void SetSpecialEffectActive (bool on) {
		// Emitters are touched only on a state change. effectActive starts true so that Awake's
		// false call really switches them off.
		if (on != effectActive) {
			foreach (ParticleEmitter emitter in childEmitters) {
				emitter.emit = on;
			}
			effectActive = on;
		}
	}
	
	public IEnumerator Reload () {
		// busy blocks firing and a second reload. The clip is used only after reloadTime, and a
		// refill discards the bullets that were left.
		if(bulletsLeft<bulletsPerClip && clips>0 && !busy){
			busy=true;
			SendMessageUpwards ("Reloading", reloadTime, SendMessageOptions.DontRequireReceiver);
			if (reloadSound != null)audio.PlayOneShot(reloadSound,0.4f);
			yield return new WaitForSeconds(reloadTime);
			clips--;
			bulletsLeft=bulletsPerClip;
			busy=false;
		}
	}
	
	public void WeaponChanged(){
		busy=false;
	}
	
	public void ShowOptics () {
		if (scopeTexture != null) inScope = true;
	}
	
	public void HideOptics () {
		if (scopeTexture != null) inScope = false;
	}
	
	public int GetBulletsLeft () {
		return bulletsLeft;
	}
	
	public int GetClips () {
		return clips;
	}
}
