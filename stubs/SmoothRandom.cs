// Stand-in for an outside script: smooth random vectors from Perlin noise (written from its callers).
using UnityEngine;

public class SmoothRandom
{
	static Perlin noise = new Perlin();

	/// <summary>
	/// Each axis is in -1..1 and drifts smoothly as Time.time * speed grows; the axes read the noise
	/// at different offsets, so they move independently.
	/// </summary>
	public static Vector3 GetVector3(float speed)
	{
		float t = Time.time * speed;
		return new Vector3(Axis(t + 0.37f), Axis(t + 37.71f), Axis(t + 91.13f));
	}

	static float Axis(float t)
	{
		return Mathf.Clamp(noise.Noise(t) * 2, -1, 1);
	}
}
