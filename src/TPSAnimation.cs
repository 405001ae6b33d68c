using UnityEngine;

/// <summary>
/// Third-person aim angles: x (yaw) and y (pitch, positive down) follow "Mouse X"/"Mouse Y" times
/// GameStatus.mouseSensitivityX/Y, plus the recoil a gun adds to them. It drives the player's
/// TPSCamera: outside ragdoll mode nothing else calls its ThirdLateUpdate.
/// </summary>
[System.Serializable]
public class TPSAnimation : MonoBehaviour
{
	[System.NonSerialized]
	public static bool busy;
	[HideInInspector]
	public bool aim;
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;

	const float yMinLimit = -80f;
	const float yMaxLimit = 80f;
	TPSCamera tpsCam;

	public virtual void Start()
	{
		tpsCam = GetComponentInChildren<TPSCamera>();
		x = transform.eulerAngles.y;
	}

	public virtual void Update()
	{
		if (Time.deltaTime == 0)
			return;
		x += Input.GetAxis("Mouse X") * GameStatus.mouseSensitivityX;
		y = Mathf.Clamp(y - Input.GetAxis("Mouse Y") * GameStatus.mouseSensitivityY, yMinLimit, yMaxLimit);
	}

	public virtual void LateUpdate()
	{
		if (tpsCam != null && !tpsCam.ragdollCamera)
			tpsCam.ThirdLateUpdate();
	}
}
