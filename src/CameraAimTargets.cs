using UnityEngine;

/// <summary>
/// On the camera that aims. Every frame it casts the camera's forward ray: aimed while the ray hits
/// a collider that is not the player's own within range, tooClose while that hit is nearer than
/// minDistance.
/// </summary>
[System.Serializable]
public class CameraAimTargets : MonoBehaviour
{
	public static bool aimed;
	public static bool tooClose;

	public float range = 100;
	public float minDistance = 1;

	public virtual void Update()
	{
		float nearest = range;
		aimed = false;
		foreach (RaycastHit hit in Physics.RaycastAll(transform.position, transform.forward, range))
			if (hit.transform.root != transform.root && hit.distance <= nearest)
			{
				aimed = true;
				nearest = hit.distance;
			}
		tooClose = aimed && nearest < minDistance;
	}
}
