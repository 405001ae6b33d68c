using UnityEngine;

/// <summary>
/// Moves the object's CharacterController each frame: its velocity accelerates toward
/// inputMoveDirection * maxForwardSpeed (by the ground or air acceleration), gravity pulls it down,
/// and inputJump on the ground jumps to jumping.baseHeight. While ladderClimbing there is no gravity,
/// the input's up/down part moves it and it counts as grounded (no fall, and a jump leaves the ladder).
/// </summary>
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	[System.Serializable]
	public class CharacterMotorMovement
	{
		public float maxForwardSpeed = 10.0f;
		public float maxGroundAcceleration = 30.0f;
		public float maxAirAcceleration = 20.0f;
	}

	[System.Serializable]
	public class CharacterMotorJumping
	{
		public float baseHeight = 1.0f;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	[HideInInspector]
	public Vector3 inputMoveDirection;
	[HideInInspector]
	public bool inputJump;
	[HideInInspector]
	public bool grounded = true;
	[HideInInspector]
	public bool ladderClimbing;

	const float gravity = 10.0f;
	const float maxFallSpeed = 20.0f;
	CharacterController controller;
	Vector3 velocity;

	public virtual void Awake()
	{
		controller = GetComponent<CharacterController>();
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;
		if (dt == 0)
			return;
		Vector3 input = inputMoveDirection;
		if (input.magnitude > 1)
			input = input.normalized;
		Vector3 change = input * movement.maxForwardSpeed - velocity;
		// Off a ladder only the horizontal part is steered; gravity and jumps own the vertical.
		if (!ladderClimbing)
			change.y = 0;
		float maxChange = (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * dt;
		if (change.magnitude > maxChange)
			change = change.normalized * maxChange;
		velocity += change;
		if (!ladderClimbing)
		{
			velocity.y -= gravity * dt;
			if (velocity.y < -maxFallSpeed)
				velocity.y = -maxFallSpeed;
			if (grounded && inputJump)
				velocity.y = (float)System.Math.Sqrt(2 * jumping.baseHeight * gravity);
		}
		controller.Move(velocity * dt);
		grounded = ladderClimbing || controller.isGrounded;
		// Landing stops the fall; the next frame's gravity presses it onto the ground again.
		if (controller.isGrounded && velocity.y < 0)
			velocity.y = 0;
	}
}
