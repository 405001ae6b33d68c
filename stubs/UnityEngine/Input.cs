// Stand-in for the Unity engine: Input, state the host sets (axes, buttons, keys, mouse, touches, tilt, typed text).
// Down/Up are true on the frame of the change only; touches move from Began to Stationary, Ended ones go away.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
		static List<Touch> touchList = new List<Touch>();
		static int nextFinger, lastTaps;
		static float lastTapTime;
		static Vector2 lastTapPosition;

		public static Vector3 mousePosition, acceleration;
		public static string inputString = "";

		/// <summary>
		/// An axis never set reads as 0 here, where Unity throws ArgumentException for an axis not
		/// defined in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// A button never set reads as not held here, where Unity throws ArgumentException for a
		/// button not in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) { return held.Contains("button " + buttonName); }
		public static bool GetButtonDown(string buttonName) { return Down("button " + buttonName); }
		/// <summary>
		/// Any key name is accepted here and reads as not held until set, where Unity throws
		/// ArgumentException for a name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(Key(name)); }
		public static bool GetKey(KeyCode key) { return held.Contains(Key(key)); }
		public static bool GetKeyDown(string name) { return Down(Key(name)); }
		public static bool GetKeyDown(KeyCode key) { return Down(Key(key)); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return Down("mouse " + button); }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		static bool Down(string name) { return held.Contains(name) && !wasHeld.Contains(name); }
		static string Key(string name) { return "key " + name.Replace(" ", "").ToLowerInvariant(); }
		static string Key(KeyCode key) {
			string name = key.ToString();
			return Key(name.StartsWith("Alpha") ? name.Substring(5) : name);
		}

		// The host's side.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetButton(string buttonName, bool down) { Set("button " + buttonName, down); }
		public static void SetKey(string name, bool down) { Set(Key(name), down); }
		public static void SetKey(KeyCode key, bool down) { Set(Key(key), down); }
		public static void SetMouseButton(int button, bool down) { Set("mouse " + button, down); }
		static void Set(string name, bool down) { if (down) held.Add(name); else held.Remove(name); }
		// A touch that begins within 0.3 s of the last one and near it counts one tap more (2 for a double tap).
		public static int AddTouch(Vector2 position) {
			lastTaps = lastTaps > 0 && Time.realtimeSinceStartup - lastTapTime <= 0.3f && (position - lastTapPosition).magnitude <= 50 ? lastTaps + 1 : 1;
			lastTapTime = Time.realtimeSinceStartup;
			lastTapPosition = position;
			touchList.Add(new Touch { fingerId = nextFinger, position = position, phase = TouchPhase.Began, tapCount = lastTaps });
			return nextFinger++;
		}
		public static void MoveTouch(int fingerId, Vector2 position) {
			int i = touchList.FindIndex(t => t.fingerId == fingerId);
			Touch touch = touchList[i];
			touch.deltaPosition = position - touch.position;
			touch.position = position;
			if (touch.phase != TouchPhase.Began) touch.phase = TouchPhase.Moved;
			touchList[i] = touch;
		}
		public static void EndTouch(int fingerId) {
			int i = touchList.FindIndex(t => t.fingerId == fingerId);
			Touch touch = touchList[i];
			touch.phase = TouchPhase.Ended;
			touch.deltaPosition = Vector2.zero;
			touchList[i] = touch;
		}

		internal static void EndFrame() {
			wasHeld = new HashSet<string>(held);
			inputString = "";
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++) {
				Touch touch = touchList[i];
				touch.phase = TouchPhase.Stationary;
				touch.deltaPosition = Vector2.zero;
				touchList[i] = touch;
			}
		}
		internal static void ResetInput() {
			axes.Clear(); held.Clear(); wasHeld.Clear(); touchList.Clear();
			nextFinger = lastTaps = 0;
			mousePosition = acceleration = Vector3.zero;
			inputString = "";
		}
	}
}
