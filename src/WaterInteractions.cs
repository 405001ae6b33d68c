using UnityEngine;

/// <summary>
/// Water contact against the scene's UnderwaterEffects.waterLevel: raycastPos is this object's
/// position (put it at head height), waterDepth how far the water surface is above the root (the
/// feet), inWater whether it is above them at all.
/// </summary>
[System.Serializable]
public class WaterInteractions : MonoBehaviour
{
	[HideInInspector]
	public bool inWater;
	[HideInInspector]
	public Vector3 raycastPos;
	[HideInInspector]
	public float waterDepth;

	UnderwaterEffects water;

	public virtual void Start()
	{
		water = (UnderwaterEffects)FindObjectOfType(typeof(UnderwaterEffects));
	}

	public virtual void Update()
	{
		raycastPos = transform.position;
		waterDepth = water != null ? water.waterLevel - transform.root.position.y : 0;
		inWater = waterDepth > 0;
		if (!inWater)
			waterDepth = 0;
	}
}
