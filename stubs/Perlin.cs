// Stand-in for an outside script: Perlin gradient noise (written from its callers).

/// <summary>
/// One-dimensional gradient noise: smooth in x, 0 at whole numbers, within about -0.5..0.5.
/// </summary>
public class Perlin
{
	public float Noise(float x)
	{
		int i = (int)System.Math.Floor(x);
		float f = x - i;
		float fade = f * f * f * (f * (f * 6 - 15) + 10);
		float a = Gradient(i) * f;
		float b = Gradient(i + 1) * (f - 1);
		return a + (b - a) * fade;
	}

	/// <summary>
	/// A fixed pseudo-random slope in -1..1 for each whole number.
	/// </summary>
	static float Gradient(int i)
	{
		unchecked
		{
			uint h = (uint)i * 2654435761u;
			h ^= h >> 15;
			h *= 2246822519u;
			h ^= h >> 13;
			return (h & 0xffff) / 32767.5f - 1;
		}
	}
}
