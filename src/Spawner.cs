using UnityEngine;

public class Spawner
{
	/// <summary>
	/// One place through which weapons create their bullets and hulls.
	/// </summary>
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return (GameObject)Object.Instantiate(prefab, position, rotation);
	}
}
