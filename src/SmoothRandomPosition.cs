/*
 * Each frame, moves the object around its starting position by a smooth random vector scaled per
 * axis by range.
 */
using UnityEngine;
public class SmoothRandomPosition : MonoBehaviour
{
	public float speed=1.0f;
	public Vector3 range=new Vector3(1f,1f,1f);
	
	private Perlin noise;
	private Vector3 position;
	
	public SmoothRandomPosition()
	{
		noise = new Perlin();
	}
	
	public void Start()
	{
		position= transform.position;
	}
	
	public void Update()
	{
		transform.position = position + Vector3.Scale(
		SmoothRandom.GetVector3(speed),
		range);
	}
}
