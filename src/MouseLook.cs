using UnityEngine;

/// <summary>
/// Turns its transform with the mouse: yaw from "Mouse X", pitch from "Mouse Y" clamped to
/// minimumY..maximumY, or only one of them as axes says.
/// </summary>
[System.Serializable]
public class MouseLook : MonoBehaviour
{
	public RotationAxes axes = RotationAxes.MouseXAndY;

	const float sensitivity = 15f;
	const float minimumY = -60f;
	const float maximumY = 60f;
	float rotationX;
	float rotationY;

	public virtual void Start()
	{
		// Starts from the current local rotation, so the view does not snap on the first frame.
		Vector3 angles = transform.localRotation.eulerAngles;
		rotationX = angles.y;
		rotationY = angles.x > 180 ? 360 - angles.x : -angles.x;
	}

	public virtual void Update()
	{
		Turn(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
	}

	/// <summary>
	/// dx, dy in mouse axis steps; positive dy looks up.
	/// </summary>
	protected void Turn(float dx, float dy)
	{
		if (axes != RotationAxes.MouseY)
			rotationX += dx * sensitivity;
		if (axes != RotationAxes.MouseX)
			rotationY = Mathf.Clamp(rotationY + dy * sensitivity, minimumY, maximumY);
		transform.localRotation = Quaternion.Euler(-rotationY, rotationX, 0);
	}
}
