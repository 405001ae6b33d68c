// Stand-in for an outside script: on-screen touch joystick (written from its callers).
using UnityEngine;

/// <summary>
/// A touch pad on the object's GUITexture. A touch (or left click) that begins inside pixelInset
/// is latched while held: position is its deflection (-1..1) from the inset's centre, tapCount its
/// taps (1 for a click). On the frame it lifts, IsFingerDown is false and position zero but
/// tapCount still holds; the frame after, tapCount is 0. The state is worked out once per frame, at
/// the first read or in Update, so every script sees the same state whatever the script order.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
	int finger = -2;	// the latched touch's fingerId, -1 for the mouse, -2 for none
	bool down;
	int taps;
	Vector2 pos;
	int frame = -1;

	public Vector2 position { get { Refresh(); return pos; } }
	public int tapCount { get { Refresh(); return taps; } }

	public bool IsFingerDown()
	{
		Refresh();
		return down;
	}

	public void Update()
	{
		Refresh();
	}

	void Refresh()
	{
		if (frame == Time.frameCount)
			return;
		frame = Time.frameCount;
		if (!down)
		{
			finger = -2;
			taps = 0;
		}
		down = false;
		pos = Vector2.zero;
		GUITexture tex = guiTexture;
		if (!enabled || !gameObject.active || tex == null)
		{
			finger = -2;
			taps = 0;
			return;
		}
		Rect r = tex.pixelInset;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (finger == -2 && touch.phase == TouchPhase.Began && r.Contains(touch.position))
				finger = touch.fingerId;
			if (touch.fingerId != finger)
				continue;
			taps = touch.tapCount > 0 ? touch.tapCount : 1;
			down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
			if (down)
				Follow(r, touch.position);
		}
		Vector2 mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (finger == -2 && Input.GetMouseButtonDown(0) && r.Contains(mouse))
		{
			finger = -1;
			taps = 1;
		}
		if (finger == -1 && Input.GetMouseButton(0))
		{
			down = true;
			Follow(r, mouse);
		}
	}

	void Follow(Rect r, Vector2 p)
	{
		pos.x = Mathf.Clamp((p.x - r.x) / r.width * 2 - 1, -1, 1);
		pos.y = Mathf.Clamp((p.y - r.y) / r.height * 2 - 1, -1, 1);
	}
}
