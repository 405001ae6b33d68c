/*
 * Reads touches for two thumb zones. Unity measures touch positions from the bottom-left, so a
 * touch that begins inside the zone there is tracked as the left stick. The first touch that
 * begins anywhere else becomes the right stick. Each stick remembers its finger id, so later
 * phases of only that finger affect it. The right stick's drag delta feeds two look components.
 * Those components are advanced once per frame after all touches.
 */
using UnityEngine;

[System.Serializable]
public class iPhoneAnalogSticks : MonoBehaviour {

	public int touchZoneWidth=200;
	public int touchZoneHeight=200;
	private bool leftStickDown= false;
	private bool rightStickDown= false;
	private Rect leftStickBounds;
	private Vector2 leftStickCenter;
	/// <summary>
	/// -1 marks a stick with no finger assigned.
	/// </summary>
	private int leftStickTouchId= -1;  
	private int rightStickTouchId= -1; 
    private CharacterController character;
	public MouseLookiPhone look1;
	public MouseLookiPhone look2;
	
	public virtual void Start() {
		leftStickBounds= new Rect(0, 0, touchZoneWidth, touchZoneHeight);
		leftStickCenter= new Vector2((touchZoneWidth * 0.5f), (touchZoneHeight * 0.5f));
	}
	
	public virtual void Update() {
		int fingerCount= Input.touchCount;
		for (int i= 0;i < fingerCount;i++) {
			Touch touch= Input.GetTouch(i);
			if (touch.phase==TouchPhase.Began) {
				if (!leftStickDown) {
					leftStickDown= IsThumbInsideBounds(touch.position, leftStickBounds);
					if (leftStickDown) {
						leftStickTouchId= touch.fingerId;
						continue;
					}
				}
				if (!rightStickDown) {
					// If the left stick is already held, a later touch inside its zone sets the
					// right stick to up and clears its id.
					rightStickDown= (!IsThumbInsideBounds(touch.position, leftStickBounds));
					rightStickTouchId= (rightStickDown) ? touch.fingerId : -1;
				}
				continue;
			}
			if (touch.phase==TouchPhase.Moved) {
				if (leftStickDown && leftStickTouchId==touch.fingerId) {
					Vector2 offset= touch.position-leftStickCenter;
					Vector3 input= new Vector3(offset.x, 0, offset.y);
					// A touch at (150,100) in a 200 by 200 zone gives offset (50,0), which is
					// scaled down to unit length as (1,0,0).
					if (!(input.sqrMagnitude <= 1)) input.Normalize();
				}
				if (rightStickDown && rightStickTouchId==touch.fingerId) {
					look1.SetInput(touch.deltaPosition);
					look2.SetInput(touch.deltaPosition);
				}
				continue;
			}
			if (touch.phase==TouchPhase.Stationary) {
				if (rightStickDown && rightStickTouchId==touch.fingerId) {
					// A still finger sends zero, so the view stops turning instead of repeating
					// the last delta.
					look1.SetInput(Vector2.zero);
					look2.SetInput(Vector2.zero);
				}
				continue;
			}
			if (touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled) {
				if (leftStickDown && leftStickTouchId==touch.fingerId) {
					leftStickDown= false;
					leftStickTouchId= -1;
				}
				if (rightStickDown && rightStickTouchId==touch.fingerId) {
					rightStickDown= false;
					look1.SetInput(Vector2.zero);
					look2.SetInput(Vector2.zero);
					rightStickTouchId= -1;
				}
			}
		}
		look1.CustomUpdate();
		look2.CustomUpdate();
	}
	
	public virtual bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds) {
		return analogBounds.Contains(touchPosition);
	}
	
	public virtual void Main() {
	}
}
