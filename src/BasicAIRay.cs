/*
 * Drives a simple enemy that wanders until a Player- or Ally-tagged target is within range and in
 * clear line of sight, then turns toward it and fires. Update finds targets by tag, calls Walk
 * while iswalking is set, then runs each CanAttack check. Besides deciding visibility, those
 * checks set iswalking, mode and the shoot animation. Firing is handed to a Fire message on the
 * same GameObject.
 */
using UnityEngine;

[System.Serializable]
public class BasicAIRay : MonoBehaviour {
	public float turnSpeed= 5;
	public float speed = 5;
	public float distanceToGo= 5;
	public bool LeftorRight= true;
	public float AnimationRunSpeed= 1;
	public float AnimationShootSpeed= 1;
	public bool iswalking= true;
	public string mode= "idle";
	public float range= 10;
	public Transform target;
	public Transform allyTarget;
	public float smartLeftorRightMove= 80;
	
	public void Awake () {
		// Loop wrap mode keeps the run and shoot clips cycling instead of stopping after one pass.
		animation.wrapMode = WrapMode.Loop;
	}
	
	public void Start () {
	}
	
	public void Update () {
		if (target == null && GameObject.FindWithTag("Player")){
			target = GameObject.FindWithTag("Player").transform;
		}
		if (allyTarget == null && GameObject.FindWithTag("Ally")){
			allyTarget = GameObject.FindWithTag("Ally").transform;
		}
		// Walk runs before the attack checks, so a change they make to iswalking only takes effect
		// on the next frame.
		if (iswalking == true){
			Walk();
		}
		if (target && CanAttackTarget()){
			Quaternion rotation = Quaternion.LookRotation(target.position -transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * turnSpeed);
		}
		if (allyTarget && CanAttackAllyTarget()){
			Quaternion rotation2= Quaternion.LookRotation(allyTarget.position -transform.position, Vector3.up);
			transform.rotation= Quaternion.Slerp(transform.rotation, rotation2, Time.deltaTime * turnSpeed);
		}
	}
	
	public virtual bool CanAttackAllyTarget () {
		// Out of range resets to idle and resumes walking; the test is strict, so with range 10 a
		// target exactly 10 units away already counts as out of range.
		if (!(Vector3.Distance(transform.position, allyTarget.position) < range)){
			print("Ally out of range");
			noAttacking();
			iswalking= true;
			return false;
		}
		RaycastHit allyhit= new RaycastHit();
		Vector3 rayDirection2= transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, rayDirection2 * range, Color.red);
		// Linecast reports the first collider between the two points; if that collider is not
		// tagged Ally, something blocks the shot.
		if (Physics.Linecast(transform.position, allyTarget.position, out allyhit)){
			if (!Equals(allyhit.collider.gameObject.tag, "Ally")){
				print("Ally in the way: " + allyhit.collider.gameObject.name);
				noAttacking();
				iswalking= true;
				return false;
			}
			print("Ally detected");
			Attack();
			transform.LookAt(allyTarget.position);
			iswalking= false;
			animation.CrossFade("shoot");
			animation["shoot"].speed= AnimationShootSpeed;
			return true;
		}
		return true;
	}
	
	public virtual bool CanAttackTarget () {
		 if (!(Vector3.Distance(transform.position, target.position) < range)){
			noAttacking();
			iswalking= true;
			return false;
		}
		RaycastHit hit= new RaycastHit();
		Vector3 rayDirection= transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, rayDirection * range, Color.red);
		if (Physics.Linecast(transform.position, target.position, out hit)){
			if (!Equals(hit.collider.gameObject.tag, "Player")){
				noAttacking();
				iswalking= true;
				return false;
			}
			Attack();
			transform.LookAt(target.position);
			iswalking= false;
			animation.CrossFade("shoot");
			animation["shoot"].speed= AnimationShootSpeed;
			return true;
		}
		return true;
	}
	
	public virtual void Attack () {
		// Fire is sent every frame the target stays visible; SendMessage needs a receiver on this
		// GameObject or Unity logs an error.
		if (mode != "attack"){
			mode= "attack";
		}
		SendMessage("Fire");
	}
	
	public virtual void noAttacking () {
		if (mode != "idle"){
			// CancelInvoke stops every pending Invoke on this component, and it only runs when
			// leaving attack mode.
			CancelInvoke();
			mode= "idle";
		}
	}
	
	public virtual void Walk () {
		if (iswalking == true){
			RaycastHit hit= new RaycastHit();
			Vector3 fwd= transform.forward;
			// When something lies within distanceToGo ahead, it turns in place instead of moving:
			// with smartLeftorRightMove 80, turnSpeed 5 and 0.02 s per frame that is 8 degrees per
			// frame, and LeftorRight picks the sign.
			if (Physics.Raycast(transform.position, fwd, out hit, distanceToGo)){
				if (LeftorRight == true){
					transform.Rotate(Vector3.up, smartLeftorRightMove * turnSpeed * Time.smoothDeltaTime);
				}
				else {
					transform.Rotate(Vector3.up, -smartLeftorRightMove * turnSpeed * Time.smoothDeltaTime);
				}
			}
			else {
				transform.Translate(Vector3.forward * speed * Time.smoothDeltaTime);
				animation.Play("run");
				animation["run"].speed= AnimationRunSpeed;
			}
		}
	}
}
