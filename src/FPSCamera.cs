using UnityEngine;

/// <summary>
/// First-person look. x (yaw) and y (pitch, positive down) follow "Mouse X"/"Mouse Y" times
/// GameStatus.mouseSensitivityX/Y. The view shows inertialX/inertialY, which ease back to x/y, so
/// the recoil a gun adds to them dies away. The yaw turns the player (the root), the pitch this
/// camera, and while the player walks the view bobs at headBobSpeed (radians per second).
/// </summary>
[System.Serializable]
public class FPSCamera : MonoBehaviour
{
	[System.NonSerialized]
	public static bool downSight;
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;
	[HideInInspector]
	public float inertialX;
	[HideInInspector]
	public float inertialY;
	[HideInInspector]
	public float headBobSpeed;

	const float yMinLimit = -80f;
	const float yMaxLimit = 80f;
	const float recoilReturnSpeed = 10f;
	const float headBobAngle = 0.5f;
	CharacterController controller;
	bool started;
	float bobPhase;

	public virtual void Start()
	{
		controller = transform.root.GetComponent<CharacterController>();
	}

	public virtual void LateUpdate()
	{
		if (Time.deltaTime == 0)
			return;
		// FPSAnimation seeds x and y from eulerAngles (0..360), so pitch is brought to -180..180.
		if (y > 180)
			y -= 360;
		if (inertialY > 180)
			inertialY -= 360;
		// x and y are seeded in FPSAnimation's Start, so the inertial angles start from them here.
		if (!started)
		{
			inertialX = x;
			inertialY = y;
			started = true;
		}
		x += Input.GetAxis("Mouse X") * GameStatus.mouseSensitivityX;
		y = Mathf.Clamp(y - Input.GetAxis("Mouse Y") * GameStatus.mouseSensitivityY, yMinLimit, yMaxLimit);
		float ease = Mathf.Clamp01(Time.deltaTime * recoilReturnSpeed);
		inertialX = Mathf.Lerp(inertialX, x, ease);
		inertialY = Mathf.Lerp(inertialY, y, ease);
		if (controller != null && controller.isGrounded && controller.velocity.magnitude > 0.6f)
			bobPhase += Time.deltaTime * headBobSpeed;
		else
			bobPhase = 0;
		transform.root.rotation = Quaternion.Euler(0, inertialX, 0);
		transform.rotation = Quaternion.Euler(inertialY + Mathf.Sin(bobPhase) * headBobAngle, inertialX, 0);
	}
}
