// Stand-in for the Unity engine: rendering (renderers, materials, textures, cameras, lights, text meshes, fog, gizmos).
using System;

namespace UnityEngine {
	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		public Color color = Color.white;

		public Material(Material source = null) { if (!ReferenceEquals(source, null)) { color = source.color; name = source.name; } }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] mats = new Material[1];
		Material owned;
		bool seen;

		// After LateUpdate: a renderer is seen while its position is in view of an enabled camera; its object gets
		// OnBecameVisible when that starts and OnBecameInvisible when it stops.
		internal static void SendVisibility() {
			Object[] cameras = FindObjectsOfType(typeof(Camera));
			foreach (Renderer r in FindObjectsOfType(typeof(Renderer))) {
				bool now = r.enabled && Array.Exists(cameras, c => ((Camera)c).enabled && ((Camera)c).Sees(r.transform.position));
				if (now == r.seen) continue;
				r.seen = now;
				r.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			}
		}

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
		// Own instance, cloned from the shared material on first use (a new default one if there is none).
		public Material material {
			get { if (owned == null || sharedMaterial != owned) sharedMaterial = owned = new Material(sharedMaterial); return owned; }
			set { sharedMaterial = owned = value; }
		}
		internal override void AfterCopy(Component original) { mats = (Material[])mats.Clone(); owned = null; seen = false; }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType(typeof(Camera))) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		// Pinhole ray through the screen point (pixels, y up from the bottom), starting on the near plane (0.3).
		public Ray ScreenPointToRay(Vector3 position) {
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = Screen.width, h = Screen.height;
			Vector3 p = transform.rotation * (new Vector3((2f * position.x / w - 1f) * t * w / h, (2f * position.y / h - 1f) * t, 1f) * 0.3f);
			return new Ray(transform.position + p, p);
		}
		// In front of the near plane and inside the viewport.
		internal bool Sees(Vector3 point) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			return p.z >= 0.3f && Math.Abs(p.y) <= t && Math.Abs(p.x) <= t * Screen.width / Screen.height;
		}
	}

	public class Light : Behaviour { }

	public class TextMesh : Component {
		public string text = "";
		public float characterSize = 1f;
	}

	public static class RenderSettings {
		public static float fogDensity, fogStartDistance, fogEndDistance;
		public static Color fogColor;

		static RenderSettings() { Reset(); Engine.Resetting += Reset; }
		static void Reset() { fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); }
	}

	// Nothing is drawn: OnDrawGizmos is never called.
	public static class Gizmos {
		public static Color color;

		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
