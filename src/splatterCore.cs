/// <summary>
/// On Awake, casts a random number of rays in random directions from the object and places a copy
/// of drip on each surface hit within 10 units, lifted 0.1 off it, randomly scaled and turned, and
/// destroyed after 3 seconds.
/// </summary>
[System.Serializable]
public class splatterCore : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject drip;
	public int numberOfSplatFrom;
	public int numberOfSplatTo;
	public UnityEngine.RaycastHit hit;
	public splatterCore()
	{
		this.numberOfSplatFrom = 2;
		this.numberOfSplatTo = 10;
	}
	public virtual void Awake()
	{
		int count = -1;
		int total = UnityEngine.Random.Range(this.numberOfSplatFrom, this.numberOfSplatTo);
		// count starts at -1 and is incremented before each cast, so total 4 gives 6 rays; integer
		// Range excludes its upper bound.
		while (count <= total)
		{
			count++;
			UnityEngine.Vector3 direction = this.transform.TransformDirection(UnityEngine.Random.onUnitSphere);
			if (UnityEngine.Physics.Raycast(this.transform.position, direction, out this.hit, 10))
			{
				UnityEngine.GameObject splat = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.drip, this.hit.point + this.hit.normal * 0.1f, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, this.hit.normal));
				float scale = UnityEngine.Random.value;
				UnityEngine.Vector3 localScale = splat.transform.localScale;
				localScale.x *= scale;
				localScale.z *= scale;
				splat.transform.localScale = localScale;
				// Integer Range yields 0, 1 or 2 degrees.
				splat.transform.RotateAround(this.hit.point, this.hit.normal, UnityEngine.Random.Range(0, 3));
				UnityEngine.Object.Destroy(splat, 3);
			}
		}
	}
	public virtual void Main()
	{
	}
}
