using UnityEngine;

/// <summary>
/// Leaves a footprint at a foot on each FootPrint message: a copy of footprintPrefab, flat, facing
/// the walker's heading. None is left under water. The animation scripts set the feet and the water
/// flags.
/// </summary>
[System.Serializable]
public class FootPrints : MonoBehaviour
{
	public GameObject footprintPrefab;
	public Transform leftFoot;
	public Transform rightFoot;
	public bool alternative;
	[HideInInspector]
	public bool inWater;
	[HideInInspector]
	public bool underWater;

	public virtual void FootPrint(Transform foot)
	{
		if (footprintPrefab == null || foot == null || underWater)
			return;
		Instantiate(footprintPrefab, foot.position, Quaternion.Euler(0, transform.eulerAngles.y, 0));
	}
}
