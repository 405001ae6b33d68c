using UnityEngine;

/// <summary>
/// While on, points its transform (an arm or weapon bone) along the main camera's view; when
/// switched off it returns to its rest pose.
/// </summary>
[System.Serializable]
public class AimWeapons : MonoBehaviour
{
	public bool on;

	Quaternion rest;
	bool wasOn;

	public virtual void Start()
	{
		rest = transform.localRotation;
	}

	public virtual void LateUpdate()
	{
		if (on && Camera.main != null)
			transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward);
		else if (wasOn)
			transform.localRotation = rest;
		wasOn = on;
	}
}
