using UnityEngine;

/// <summary>
/// MouseLook driven by touch: iPhoneAnalogSticks hands it the finger's movement with SetInput and
/// calls CustomUpdate once a frame, instead of it reading the mouse.
/// </summary>
[System.Serializable]
public class MouseLookiPhone : MouseLook
{
	// Touch deltas are pixels, far larger than mouse axis steps: 30 pixels make one step.
	const float pixelsPerStep = 30f;
	Vector2 input;

	public override void Update()
	{
	}

	/// <summary>
	/// The touch's deltaPosition this frame, in pixels; zero stops the turning.
	/// </summary>
	public virtual void SetInput(Vector2 delta)
	{
		input = delta;
	}

	public virtual void CustomUpdate()
	{
		Turn(input.x / pixelsPerStep, input.y / pixelsPerStep);
	}
}
