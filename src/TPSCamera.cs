/*
 * Drives a player camera in three modes: sighting down a weapon, first person attached to
 * fstTarget, and third person orbiting thdTarget with raycasts that keep geometry out of view.
 * Start caches the camera, its root's Player and TPSAnimation, and the resting field of view.
 * LateUpdate reads the view-switch and down-sight buttons, and runs ThirdLateUpdate itself only
 * for ragdoll cameras. The static rotation, direction and downSight values are shared by every
 * instance.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Shooter Engine/Camera/TPS Camera")]
public class TPSCamera : MonoBehaviour {

	public Transform fstTarget;
	public float fstDistance = .01f;
	
	public Transform thdTarget;
	public Vector3 pivotOffset = new Vector3(.5f, .05f, 0);
	public Vector3 camOffset = new Vector3(0, 0, -1.2f);
	public Vector3 closeOffset = new Vector3(.5f, .05f, 0);
	
	public float sightDistance = .01f;
	public float sightFOV = 45;
	
	public bool useKeyboard = true;
	public float xSpeed = 4.0f;
	public float ySpeed = 1.6f;
	public Joystick cameraJoystick;
	public float touchXSpeed = 12.0f;
	public float touchYSpeed = 4.8f;
	public float yMinLimit = -80;
	public float yMaxLimit = 80;
	public float scrollMinLimit = .35f;
	public float scrollMaxLimit = 2.4f;
	
	public float smoothSpeed = 6.0f;
	public bool inertia = true;
	public float maxInertialSpeed = 12.0f;
	public LayerMask lineOfSightMask = -1;
	public float closerRadius = .2f;
	
	public bool startThirdPerson = true;
	public bool zoomWhenAim = false;
	public bool switchViews = true;
	
	public bool hideHead = false;
	public Renderer playerMesh;
	public Material[] replaceMat;
	
	public bool ragdollCamera = false;
	
	[HideInInspector]
	public float distance;
	[HideInInspector]
	public float currentDistance;
	[HideInInspector]
	public float fovMultiplier = 1;
	[HideInInspector]
	public bool zoom = false;

	
	/// <summary>
	/// Static, so every TPSCamera writes the same direction, rotation and sight flag; the last
	/// camera to update wins.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 direction;
	[System.NonSerialized]
	public static Quaternion rotation;
	[System.NonSerialized]
	public static bool downSight;
	
	
	/// <summary>
	/// Yaw (x) and pitch (y) in degrees, combined as Quaternion.Euler(y, x, 0).
	/// </summary>
	private float x = 0.0f;
	private float y = 0.0f;
	
	private Camera c;
	private Transform t;
	private Transform tr;
	private Transform target;

	private Vector3 smoothTargetPos;
	
	/// <summary>
	/// Wheel-driven target distance that persists between frames; clamped to the scroll limits
	/// before use.
	/// </summary>
	private float scrollDistance = 2.4f;
	
	/// <summary>
	/// Field of view captured in Start; unzoomed frames ease the camera back to it.
	/// </summary>
	private float currentFOV;
	
	private Quaternion ragdollRot = Quaternion.identity;
	
	private Material[] originalMat;
	
	private Player player;
	private TPSAnimation tpsAnim;
	
	private MonoBehaviour pauseEffect;
	
	public virtual void Start(){
	
		c= GetComponent<Camera>();
		t= GetComponent<Transform>();
		tr= t.root;
		
		player= tr.GetComponent<Player>();
		tpsAnim= tr.GetComponent<TPSAnimation>();
		
		// Third person starts fully zoomed out at scrollMaxLimit; first person starts at
		// fstDistance.
		currentDistance=startThirdPerson ? scrollMaxLimit : fstDistance;
		
		currentFOV= c.fieldOfView;
		
		if(!ragdollCamera){
			if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer)
				useKeyboard=false;
				
			// Sensitivities are written only while gameType is not yet ThirdPerson, so the first
			// camera to start sets them and later ones keep the stored values.
			if(GameStatus.gameType!=GameType.ThirdPerson){
				GameStatus.mouseSensitivityX= useKeyboard ? xSpeed : touchXSpeed;
				GameStatus.mouseSensitivityY= useKeyboard ? ySpeed : touchYSpeed;
				
				GameStatus.gameType=GameType.ThirdPerson;
			}
		}

		else{
			// Seeding yaw and pitch from the current orientation keeps a ragdoll camera from
			// snapping on its first frame.
			downSight=false;
			ragdollRot=t.localRotation;
			
			x= t.eulerAngles.y;
			y= t.eulerAngles.x;
		}
		
		if(hideHead)
			originalMat=playerMesh.sharedMaterials;
		
		if(GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation=true;
	}
	
	
	
	public virtual void LateUpdate(){

		if(switchViews && Input.GetButtonDown("Camera")){
			startThirdPerson= !startThirdPerson;
			downSight= false;
		}
		
		
		// Pressing again always leaves the sight; entering needs a non-zero weapon slot with a
		// sight target, no busy animation, and, while aiming, an aimed target.
		if(Input.GetButtonDown("DownSight") && !ragdollCamera)
			if(downSight)
				downSight=false;
			else if(player.currentWeapon!=0 && player.weapons[player.currentWeapon].weapon.sightTarget!=null && !TPSAnimation.busy)
				if(!tpsAnim.aim || (tpsAnim.aim && CameraAimTargets.aimed))
					downSight=true;
	
		// Non-ragdoll cameras do not get ThirdLateUpdate from here.
		if(ragdollCamera)ThirdLateUpdate();
	}
	
	
	
	public virtual void ThirdLateUpdate(){
		
		if(Time.deltaTime==0||Time.timeScale==0)return;
		
		if(fstTarget==null || thdTarget==null)
			return;

		// Scales look speed by zoom: a 30° view against a resting 60° gives 0.5. Within 0.1° it
		// counts as unzoomed.
		fovMultiplier= (Mathf.Abs(currentFOV - c.fieldOfView)<=0.1f) ? 1 : c.fieldOfView/currentFOV;

		// In third person with zoomWhenAim, aiming zooms; otherwise the Zoom button does.
		// Sighting, busy animations and ragdoll mode block zoom.
		if((startThirdPerson ? (zoomWhenAim ? tpsAnim.aim && !TPSAnimation.busy : Input.GetButton("Zoom")) : Input.GetButton("Zoom")) && !downSight && !TPSAnimation.busy && !ragdollCamera)
			zoom=true;
		else zoom=false;
			
		if(zoom)
			c.fieldOfView= Mathf.Lerp(c.fieldOfView, sightFOV, Time.deltaTime * smoothSpeed);
		
		if(ragdollCamera){
			// Mouse, keyboard and joystick input are summed and clamped to [-1, 1] before scaling
			// by fovMultiplier and speed.
			x += (Mathf.Clamp((useKeyboard ? Input.GetAxis("Mouse X") + Input.GetAxis("Horizontal2") : 0) + (cameraJoystick!=null ? cameraJoystick.position.x : 0), -1, 1) * fovMultiplier) * (GameStatus.gameType != GameType.ThirdPerson ? cameraJoystick==null ? xSpeed : touchXSpeed : GameStatus.mouseSensitivityX);
			y -= (Mathf.Clamp((useKeyboard ? Input.GetAxis("Mouse Y") + Input.GetAxis("Vertical2") : 0) + (cameraJoystick!=null ? cameraJoystick.position.y : 0), -1, 1) * fovMultiplier) * (GameStatus.gameType != GameType.ThirdPerson ? cameraJoystick==null ? ySpeed : touchYSpeed : GameStatus.mouseSensitivityY);
		}else{
			x=tpsAnim.x;
			y=tpsAnim.y;
		}
		
		rotation= Quaternion.Euler(y, x, 0);
		
		// Yaw-only rotation places the pivot offsets, so pitching the view does not swing the
		// shoulder point.
		Quaternion targetRelativeRot= Quaternion.Euler(0, x, 0);

		if(downSight){
			target= player.weapons[player.currentWeapon].weapon.sightTarget;
			smoothTargetPos=thdTarget.position;
			currentDistance=Mathf.Lerp(currentDistance, sightDistance, Time.deltaTime * smoothSpeed);
			// Scope FOV and ShowOptics apply only after the FOV is within 5° of sightFOV and the
			// distance within 0.01.
			if(Mathf.Abs(c.fieldOfView - sightFOV)<5 && Mathf.Abs(currentDistance - sightDistance)<0.01f){
				if(player.weapons[player.currentWeapon].weapon.scopeTexture!=null){
					c.fieldOfView= player.weapons[player.currentWeapon].weapon.scopeFOV;
					tr.BroadcastMessage("ShowOptics");
				}
				if(hideHead)
					HideHead(true);
			}
			
			else if(!player.weapons[player.currentWeapon].weapon.inScope)
				c.fieldOfView=Mathf.Lerp(c.fieldOfView, sightFOV, Time.deltaTime * smoothSpeed);
				
			t.rotation=rotation;
			direction=rotation* -Vector3.forward;
			t.position= target.position + direction * currentDistance;
		}
	
		else
			if(!startThirdPerson){
			
				t.parent=fstTarget;
				target=fstTarget;
				
				smoothTargetPos=thdTarget.position;
				
				// The head is hidden only after the camera has settled at fstDistance.
				if(hideHead && Mathf.Abs(currentDistance - fstDistance)<0.01f)
					HideHead(true);
					
				if(!ragdollCamera){
					t.rotation=rotation;
					direction=rotation * -Vector3.forward;
					currentDistance= Mathf.Lerp(currentDistance, fstDistance, Time.deltaTime * smoothSpeed);
				}else{
					// Ragdoll first person reuses the local rotation saved in Start and snaps
					// distance instead of easing.
					t.localRotation=ragdollRot;
					direction=t.rotation * -Vector3.forward;
					currentDistance=fstDistance;
				}

				t.position= target.position + direction * currentDistance;
			}

			else if(startThirdPerson){
			
				t.parent=tr;

				t.rotation=rotation;
				
				// Only height is smoothed; x and z are overwritten, so horizontal tracking has no
				// lag.
				smoothTargetPos=Vector3.Lerp(smoothTargetPos, thdTarget.position, Time.deltaTime * smoothSpeed);
				smoothTargetPos.x=thdTarget.position.x;
				smoothTargetPos.z=thdTarget.position.z;
				
				Vector3 thdTargetPos= smoothTargetPos + (targetRelativeRot * pivotOffset) + (rotation * camOffset);
				Vector3 thdCLookAt= thdTarget.position + (targetRelativeRot * closeOffset);
				
				RaycastHit hit;
				
				float dist= Vector3.Distance(thdCLookAt, thdTarget.position);
				Vector3 dir= (thdCLookAt - thdTarget.position) /dist;

				// Cast from the target toward the shoulder point; a hit pulls the pivot back to
				// 0.1 off the surface.
				if(Physics.Raycast(thdTarget.position, dir, out hit, dist + closerRadius, lineOfSightMask.value)){
					thdCLookAt= hit.point + hit.normal *.1f;
				}
				Debug.DrawLine(thdTarget.position, thdCLookAt, Color.white);
				
				distance= Vector3.Distance(thdTargetPos, thdCLookAt);
				

				if(zoom)
					currentDistance= !zoomWhenAim ? scrollMinLimit : Mathf.Lerp(currentDistance, scrollMinLimit, Time.deltaTime * smoothSpeed);
				else if(!GameStatus.scrollSelectsWeapons){
					// Wheel steps scale by smoothSpeed: an axis value of 0.1 with speed 6 moves
					// the target 0.6 closer.
					scrollDistance-=Input.GetAxis("Mouse ScrollWheel") * smoothSpeed;
					scrollDistance=Mathf.Clamp(scrollDistance, scrollMinLimit, scrollMaxLimit);
					currentDistance=Mathf.Lerp(currentDistance, scrollDistance, Time.deltaTime * smoothSpeed);
				}else if(GameStatus.scrollSelectsWeapons)
					currentDistance=Mathf.Lerp(currentDistance, distance, Time.deltaTime * smoothSpeed);

				
				RaycastHit collHit;
				
				direction=(thdTargetPos - thdCLookAt)/distance;
				// Casts the full intended distance plus closerRadius, not currentDistance, so a
				// hit places the camera closerRadius in front of the obstacle.
				if(Physics.Raycast(thdCLookAt, direction, out collHit, (zoom ? scrollMinLimit : (GameStatus.scrollSelectsWeapons ? distance : scrollDistance)) + closerRadius, lineOfSightMask.value))
					currentDistance=collHit.distance - closerRadius;
					
				t.position= thdCLookAt + direction * currentDistance;

				if(hideHead)
					HideHead(false);
			}
		
		// Leaving the sight hides optics still in scope and eases the FOV back unless zoom holds
		// it.
		if(!downSight && !ragdollCamera){
			if(player.currentWeapon!=0 && player.weapons[player.currentWeapon].weapon.inScope)
				tr.BroadcastMessage("HideOptics", SendMessageOptions.DontRequireReceiver);
			if(!zoom)	
				c.fieldOfView=Mathf.Lerp(c.fieldOfView, currentFOV, Time.deltaTime * smoothSpeed);
		}
	}
	
	
	
	/// <summary>
	/// Same toggle rules as the DownSight button in LateUpdate, for callers that invoke it
	/// directly.
	/// </summary>
	public virtual void DownSight(){
		if(!ragdollCamera)
			if(downSight)
				downSight=false;
			else if(player.currentWeapon!=0 && player.weapons[player.currentWeapon].weapon.sightTarget!=null && !TPSAnimation.busy)
				if(!tpsAnim.aim || (tpsAnim.aim && CameraAimTargets.aimed))
					downSight=true;
	}
	
	
	/// <summary>
	/// Honours switchViews, unlike SwitchView, which always applies the requested mode.
	/// </summary>
	public virtual void SwitchCamera(){
		if(!switchViews) return;
		
		startThirdPerson= !startThirdPerson;
		downSight= false;
	}
	
	public virtual void SwitchView(bool thirdPerson){
		startThirdPerson= thirdPerson;
		downSight= false;
	}
	
	
	public virtual void HideHead(bool hide){
		// originalMat is captured in Start only when hideHead is set.
		playerMesh.sharedMaterials= hide ? replaceMat : originalMat;
	}
	
	
	public virtual void OnEnable(){
		// Resetting the smoothed point avoids a lerp from a stale position after re-enabling.
		smoothTargetPos=thdTarget.position;
		
		pauseEffect= GetComponent(GameStatus.pauseEffect) as MonoBehaviour;
		if(pauseEffect!=null)
			pauseEffect.enabled= false;
	}
	
}
