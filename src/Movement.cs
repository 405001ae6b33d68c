using UnityEngine;
using System.Collections;

/// <summary>
/// First-person controller run as a state machine in Update: grounded, hanging, vaulting, rail
/// (monkey) or zipline, with trigger zones tagged Ledge, Vault, Rail and Zipline switching between
/// them.
/// </summary>
public class Movement : MonoBehaviour {

public GameObject mainCam;
public MouseLook camRot; 

//Public Move Variables
public float moveSpeed = 4f;
public float runSpeed = 8f;
public float ledgeSpeed = 2f;
public float ziplineAcceleration = 0.2f;
public float ziplineSpeed = 15f;
public float jumpSpeed = 9f;
public float gravity = 25;
public Vector3 ledgeOffset = new Vector3(0,-1f,-0.4f);
public Vector3 climbPos = new Vector3(0, 1.1f, 0.4f);
public Vector3 vaultPos = new Vector3(0, 1f, 2f);
public Vector3 monkeyPos = new Vector3(0, -0.7f ,0);

//Boolean Triggers
private bool grounded;
private bool canVault;
private bool vaulting;
private bool climbing;
private bool hanging;
private bool monkey;
private bool ziplining;

private bool running;
private float originalSpeed;
private float curZiplineSpeed;
private float timer;
private bool hitCeiling;
//Colliders
private Collider ledge = null;
private Collider obstical;
private Collider rail;
private Collider zipline;

//Direction Variables
private Vector3 moveDirection = Vector3.zero;
private CharacterController controller;

void Awake()
{
	controller = GetComponent<CharacterController>();
}

void Main()
{
}

void Start(){
	// Records the inspector walk speed so Run can swap in runSpeed and the speed can be put back
	// afterwards.
	originalSpeed = moveSpeed;
}

void Update () 
{
	//Movement code - grounded
	if(grounded)
	{
		//Get input from keys - update X, Z axis while grounded
		moveDirection = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
 
		//Calculate speed based on axis
		moveDirection = transform.TransformDirection(moveDirection);
		// Horizontal input is scaled after the direction is rotated into world space, so diagonal
		// input can go above moveSpeed, up to about 1.41 times it.
		moveDirection *= moveSpeed;

	    if(Input.GetKeyDown(KeyCode.Space)) //Jump
	    	Jump();
	    // Holding shift alone does not count as running; there has to be movement input as well.
	    if(Input.GetKey(KeyCode.LeftShift) && (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0))//Run
	    { 
		  	Run();
		}else{
		  	running = false;
		  	moveSpeed = originalSpeed;
		}

		// A vault also starts without pressing E once actual speed goes above runSpeed - 1, which
		// is 7 with the defaults.
		if(canVault && obstical)
			if(Input.GetKey("e")|| controller.velocity.magnitude > runSpeed-1f)
				vaulting = true;
	}else if(hanging){

		// Only this branch dereferences ledge; it runs while hanging is true and that ledge is
		// set.
		LedgeGrab();//Hanging from ledge
			if(Input.GetKeyDown(KeyCode.Space) && climbing == false)
			{
				hanging = false;
				ledge = null;
			}
			if(Input.GetKey("w"))
				timer+=Time.deltaTime;
			else
				timer = 0;

			// Holding W for half a second in total starts the climb. Releasing W resets the timer
			// to zero.
			if(timer >= 0.5f)
				climbing = true;
	}else if (vaulting == true){	
		// This runs every frame while vaulting is true, so a new coroutine starts on each of those
		// frames, each nudging the player and then clearing the state after a second.
		StartCoroutine(Vault());//Climbing up on an obstical
	}else if (monkey == true){	
		Monkey();//Moving along a rail
	}else if (ziplining == true){	
		Zipline();//Moving along a zipline
	}else{
		// This is the airborne fallback. Any pending ledge is dropped, so a ledge set in
		// OnTriggerEnter only lasts until the next frame spent in the air.
		moveSpeed = originalSpeed;
		ledge = null;
		timer = 0;
	}



	//Movement code - airborn 
	if(hitCeiling)
		moveDirection.y-= gravity * Time.deltaTime;

	//Apply gravity
	if(!vaulting && !hanging && !monkey && !ziplining) //Not climbing or monkeying or hanging etc
		moveDirection.y -= gravity * Time.deltaTime;	

	//Move Controller
    CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
    // Flags come from this frame's Move and are used on the next Update; the first frame always
    // counts as not grounded.
    hitCeiling = (flags & CollisionFlags.CollidedAbove) != 0;
    grounded = (flags & CollisionFlags.CollidedBelow) != 0;
 }

public void Run()
{
		moveSpeed = runSpeed;
		running = true;
}

public void Jump()
{
	//If grounded jump - add jumpSpeed to y direction
	moveDirection.y = jumpSpeed;
}

public void LedgeGrab()
{
	// The player's position along the ledge's local X is kept, so hanging and climbing only pull
	// the player in Y and Z relative to the ledge.
	Vector3 localPos = ledge.transform.InverseTransformPoint(transform.position);
	Vector3 offsetPos = new Vector3();
	float speed = 0;
	//Calculate new position
	if(climbing == false){
		offsetPos = ledge.transform.position +  ledge.transform.TransformDirection(ledgeOffset);
		speed = 0.30f;
	}else{	//climb=true;
		offsetPos = ledge.transform.position + ledge.transform.TransformDirection(climbPos);
		speed = 0.08f;
		// While climbing this is called every frame, so several FinishClimb coroutines run. The
		// first one to finish ends the climb about one second after it started.
		StartCoroutine(FinishClimb());
	}

	//Convert to local space
	Vector3 localOffsetPos = ledge.transform.InverseTransformPoint(offsetPos);
	
	//Set localPos.x to be = to localOffsetPos.x
	localOffsetPos.x = localPos.x;
	
	//Convert back to worldSpace
	offsetPos = ledge.transform.TransformPoint(localOffsetPos);
	

	// Slerp with a fixed fraction eases the player toward the target: 30% of the gap per frame
	// while hanging, 8% while climbing, so it depends on frame rate.
	transform.position = Vector3.Slerp(transform.position, offsetPos, speed);
	transform.rotation = Quaternion.Slerp(transform.rotation , ledge.transform.rotation , 0.30f);

	// While hanging, only sideways input is used, and it moves the player along the ledge.
	moveDirection = new Vector3(Input.GetAxis("Horizontal"),0,0);	// X
	moveDirection = transform.TransformDirection(moveDirection);
	moveDirection *= ledgeSpeed;
}

IEnumerator FinishClimb()
{
	yield return new WaitForSeconds(1);
	ledge = null;
	hanging = false;
	climbing = false;
}
	
IEnumerator Vault()
{
	// This clears the whole move vector, including gravity and any pending jump, while the vault
	// lasts.
	moveDirection= new Vector3(0,0,0);

	//Get localSpace distance between obstical and player
	Vector3 localPos = obstical.transform.InverseTransformPoint(transform.position);
	
	//Calculate the position we want to be based off the obstical
	Vector3 offsetPos = obstical.transform.position + obstical.transform.TransformDirection(vaultPos);
	//Convert that position to local space
	Vector3 localOffsetPos = obstical.transform.InverseTransformPoint(offsetPos);
	
	//Set localPos.x to be = to localOffsetPos.x
	localOffsetPos.x = localPos.x;
	
	//Convert back to worldSpace
	offsetPos = obstical.transform.TransformPoint(localOffsetPos);
	
	transform.position = Vector3.Slerp(transform.position, offsetPos, 0.05f);
	transform.rotation = Quaternion.Slerp(transform.rotation , obstical.transform.rotation , 0.10f);
	yield return new WaitForSeconds(1);
	vaulting = false;
	obstical = null;
}

public void Monkey() 
{
	//Get localSpace distance between obstical and player
	Vector3 localPos = rail.transform.InverseTransformPoint(transform.position);
	
	//Calculate the position we want to be based off the obstical
	Vector3 offsetPos = rail.transform.position + rail.transform.TransformDirection(monkeyPos);
	
	//Convert that position to local space
	Vector3 localOffsetPos = rail.transform.InverseTransformPoint(offsetPos);
	//Z is foward for this bit
	localOffsetPos.z = localPos.z;
	
	//Convert back to worldSpace
	offsetPos = rail.transform.TransformPoint(localOffsetPos);
	
	// A factor of 1 snaps the player straight onto the rail line every frame. Only the local Z
	// position, the travel along the rail, is kept.
	transform.position = Vector3.Slerp(transform.position, offsetPos, 1.0f);
	Quaternion tempRotation;
	// Below 90 degrees the player faces the rail's own direction. Otherwise the player faces the
	// opposite way, so they can travel both ways along the rail.
	if(Quaternion.Angle(transform.rotation, rail.transform.rotation) < 90 )
		tempRotation = rail.transform.rotation;
	else
		tempRotation = Quaternion.Euler(transform.eulerAngles.x,rail.transform.eulerAngles.y-180,transform.eulerAngles.z);
	transform.rotation = Quaternion.Slerp(transform.rotation , tempRotation , 0.30f);

	moveDirection = new Vector3(0,0,Input.GetAxis("Vertical"));	// Z
	moveDirection = transform.TransformDirection(moveDirection);
	moveDirection *= ledgeSpeed;

	if(Input.GetKeyDown(KeyCode.Space))
	{
		rail = null;
		monkey = false;
	}
}
	
public void Zipline() 
{
	//Get localSpace distance between obstical and player
	Vector3 localPos = zipline.transform.InverseTransformPoint(transform.position);
	
	//Calculate the position we want to be based off the obstical
	Vector3 offsetPos = zipline.transform.position + zipline.transform.TransformDirection(monkeyPos);
	
	//Convert that position to local space
	Vector3 localOffsetPos = zipline.transform.InverseTransformPoint(offsetPos);
	//Z is foward for this bit
	localOffsetPos.z = localPos.z;
	
	//Convert back to worldSpace
	offsetPos = zipline.transform.TransformPoint(localOffsetPos);
	
	transform.position = Vector3.Slerp(transform.position, offsetPos, 1.0f);
	Quaternion tempRotation;
		tempRotation = Quaternion.Euler(transform.eulerAngles.x,zipline.transform.eulerAngles.y,transform.eulerAngles.z);
	transform.rotation = Quaternion.Slerp(transform.rotation , tempRotation , 0.30f);
	
	// The speed ramps up by a fixed amount each frame, not per second. With the defaults it takes
	// 75 frames to reach 15.
	if(curZiplineSpeed < ziplineSpeed)
		curZiplineSpeed += ziplineAcceleration;
	// The zipline always carries the player along its forward axis, whatever the input.
	transform.position = transform.position + (zipline.transform.forward * curZiplineSpeed * Time.deltaTime);
	
	if(Input.GetKeyDown(KeyCode.Space))
	{
		zipline = null;
		ziplining = false;
		curZiplineSpeed = 0;
	}
}
void OnControllerColliderHit(ControllerColliderHit Hit) {
}


void OnTriggerEnter(Collider col)
{
	if(col.gameObject.tag == "Ledge"  && !hanging){
		ledge = col;
		hanging = true;
	}
	if(col.gameObject.tag == "Vault" && !vaulting)
		{
			obstical = col;
			canVault = true;
		}
	if(col.gameObject.tag == "Rail" && !monkey)
		{
			rail = col;
			monkey = true;
		}
	if(col.gameObject.tag == "Zipline" && !ziplining)
		{
			zipline = col;
			ziplining = true;
		}
}
void OnTriggerStay(Collider col)
{
	if(col.gameObject.tag == "Vault" && !vaulting)
		{
			obstical = col;
			canVault = true;
		}
}

/// <summary>
/// Leaving any trigger clears rail, zipline and vault state, whichever trigger it was. The ledge is
/// kept only while climbing.
/// </summary>
void OnTriggerExit()
{
	if(!climbing)
	{
		ledge = null;
		hanging = false;
	}
	canVault =false;
	monkey = false;
	ziplining = false;
	curZiplineSpeed = 0;
}

void OnGUI()
{
	if(vaulting == false && canVault && obstical)
		GUI.Label(new Rect((Screen.width/2)-50, (Screen.height-25),100,50), "Press E to vault");
		
		if(hanging)
			GUI.Label(new Rect((Screen.width/2)-60, (Screen.height-35),120,50), "Press space to drop"+" Press W to climb");
		
		if(monkey)
			GUI.Label(new Rect((Screen.width/2)-60, (Screen.height-35),120,50), "Press space to drop");
		
		if(ziplining)
			GUI.Label(new Rect((Screen.width/2)-60, (Screen.height-35),120,50), "Press space to drop");
}
}
