// Stand-in for the Unity engine: physics (colliders, rigidbodies, raycasts) on axis-aligned bounds.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
		public static implicit operator int(LayerMask m) { return m.value; }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.Body(); } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
	}

	public class ControllerColliderHit { }

	// A collider's world bounds: a Unity cube at the transform's position, sized by its lossy scale.
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public Vector3 ClosestPointOnBounds(Vector3 position) { return GetBox().Clamp(position); }

		internal virtual Physics.Box GetBox() { return Physics.Box.Around(transform.position, Physics.Abs(transform.lossyScale) * 0.5f); }
		// The rigidbody that carries this collider: on its object or the nearest parent.
		internal Rigidbody Body() {
			for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
			return null;
		}
		internal bool Live() { return this && enabled && gameObject.activeInHierarchy; }
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		/// <summary>
		/// The sphere's bounds are a cube of half-size radius times the largest scale, so rays,
		/// overlaps and contacts also hit its corners, where Unity tests the sphere itself.
		/// </summary>
		internal override Physics.Box GetBox() {
			Vector3 s = Physics.Abs(transform.lossyScale);
			float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
			return Physics.Box.Around(transform.position, new Vector3(r, r, r));
		}
	}

	// An upright box of the capsule; Move translates and stops on the top of a collider below.
	public class CharacterController : Collider {
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		/// <summary>
		/// Sideways and upward motion goes through colliders here and only Below is ever returned,
		/// where Unity slides along walls, stops under ceilings and reports Sides and Above.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) {
			Vector3 start = transform.position;
			transform.position = start + new Vector3(motion.x, 0, motion.z);
			Physics.Box me = GetBox();
			float bottom = me.min.y, target = bottom + motion.y, floor = float.NegativeInfinity;
			if (motion.y < 0)
				foreach (Collider c in Physics.All()) {
					if (c.isTrigger || Mine(c) || Physics.Ignored(this, c)) continue;
					Physics.Box b = c.GetBox();
					bool under = b.min.x < me.max.x && me.min.x < b.max.x && b.min.z < me.max.z && me.min.z < b.max.z;
					if (under && b.max.y <= bottom + 0.05f && b.max.y >= target && b.max.y > floor) floor = b.max.y;
				}
			CollisionFlags flags = float.IsNegativeInfinity(floor) ? CollisionFlags.None : CollisionFlags.Below;
			transform.position += new Vector3(0, flags == CollisionFlags.None ? motion.y : floor - bottom, 0);
			isGrounded = flags != CollisionFlags.None;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			return flags;
		}

		/// <summary>
		/// The capsule becomes an upright box, so its rounded ends and edges count as solid, where
		/// Unity uses the capsule shape.
		/// </summary>
		internal override Physics.Box GetBox() {
			Vector3 s = Physics.Abs(transform.lossyScale);
			float r = radius * Math.Max(s.x, s.z), h = height * s.y;
			return Physics.Box.Around(transform.TransformPoint(center), new Vector3(r, Math.Max(h * 0.5f, r), r));
		}
		bool Mine(Collider c) {
			for (Transform t = c.transform; t != null; t = t.parent) if (t == transform) return true;
			return false;
		}
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool freezeRotation;
		public float maxAngularVelocity = 7f;
		internal Vector3 v, push, moved;
		internal bool sleeping;

		public Vector3 velocity { get { return v; } set { v = value; sleeping = false; } }

		// Force and Acceleration act over the next fixed step; Impulse and VelocityChange at once.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			sleeping = false;
			float m = mode == ForceMode.Force || mode == ForceMode.Impulse ? 1f / mass : 1f;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) push += force * m;
			else v += force * m;
		}
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(x, y, z), mode); }
		// Only the linear part: rotation is not simulated.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) {
			Vector3 p = transform.position;
			float d = Vector3.Distance(p, explosionPosition);
			if (explosionRadius > 0 && d > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1 - d / explosionRadius : 1;
			AddForce((p - (explosionPosition - Vector3.up * upwardsModifier)).normalized * explosionForce * falloff, mode);
		}
		// Rotation is not simulated.
		public void AddRelativeTorque(float x, float y, float z) { sleeping = false; }
		/// <summary>
		/// Gives the linear velocity whatever the point here, since nothing spins; in Unity spin
		/// adds to it at points off the centre of mass.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return v; }
		/// <summary>
		/// True here only after Sleep and until the velocity is set or a force or torque is added;
		/// Unity also puts slow bodies to sleep by itself.
		/// </summary>
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; v = push = Vector3.zero; }

		/// <summary>
		/// Bodies only move and never bounce off or push out of one another here; Unity resolves
		/// the contact, while this step only sends messages.
		/// </summary>
		internal void Integrate(float dt) {
			moved = Vector3.zero;
			if (sleeping) return;
			v += (push + (useGravity ? Physics.gravityValue : Vector3.zero)) * dt;
			push = Vector3.zero;
			if (drag > 0) v *= Mathf.Clamp01(1 - drag * dt);
			moved = v * dt;
			transform.position += moved;
		}
	}

	public class Physics {
		internal static readonly Vector3 gravityValue = new Vector3(0, -9.81f, 0);
		const int DefaultRaycastLayers = -5;
		static readonly PairEq eq = new PairEq();
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(eq);
		// Overlapping pairs of the last step, with whether the pair is a trigger pair.
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>(eq);

		static Physics() { Engine.Resetting += () => { ignored.Clear(); touching.Clear(); }; }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (RaycastHit hit in RaycastAll(origin, direction, distance, layerMask))
				if (!any || hit.distance < hitInfo.distance) { any = true; hitInfo = hit; }
			return any;
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (Collider c in All()) {
				float t; Vector3 n;
				if (d == Vector3.zero || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.GetBox().Cast(origin, d, out t, out n) || t > distance) continue;
				hits.Add(new RaycastHit { collider = c, distance = t, normal = n, point = origin + d * t });
			}
			return hits.ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) {
			return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in All())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.GetBox().Clamp(position), position) <= radius) found.Add(c);
			return found.ToArray();
		}
		public static void IgnoreCollision(Collider collider1, Collider collider2) {
			if (collider1 != null && collider2 != null) ignored.Add((collider1, collider2));
		}

		// One fixed step: bodies move, then overlaps that start, stay or stop send their messages.
		internal static void Step(float dt) {
			ignored.RemoveWhere(p => p.Item1 == null || p.Item2 == null);
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody))) r.Integrate(dt);
			Collider[] all = All();
			Rigidbody[] bodies = Array.ConvertAll(all, c => c.Body());
			Box[] boxes = new Box[all.Length], swept = new Box[all.Length];
			for (int i = 0; i < all.Length; i++) {
				boxes[i] = all[i].GetBox();
				swept[i] = bodies[i] == null ? boxes[i] : boxes[i].Union(boxes[i].Shift(bodies[i].moved * -1f));
			}
			var now = new Dictionary<(Collider, Collider), bool>(eq);
			var entered = new List<(int, int)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					bool trigger = a.isTrigger || b.isTrigger;
					bool moves = bodies[i] != null || bodies[j] != null || trigger && (a is CharacterController || b is CharacterController);
					if (!moves || a.gameObject == b.gameObject || bodies[i] != null && bodies[i] == bodies[j] || ignored.Contains((a, b))) continue;
					if (!swept[i].Overlaps(swept[j])) continue;
					now[(a, b)] = trigger;
					if (!touching.ContainsKey((a, b))) entered.Add((i, j));
				}
			var before = touching;
			touching = now;
			// Solid pairs get only OnCollisionEnter here; Unity also sends OnCollisionStay and
			// OnCollisionExit, which never come from this step.
			foreach ((int i, int j) in entered) {
				Collider a = all[i], b = all[j];
				if (now[(a, b)]) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); continue; }
				Vector3 point, normal;
				Contact(boxes[i], boxes[j], bodies[i], bodies[j], out point, out normal);
				Send(a, "OnCollisionEnter", Hit(b, bodies[j], bodies[i], point, normal));
				Send(b, "OnCollisionEnter", Hit(a, bodies[i], bodies[j], point, normal * -1f));
			}
			foreach (var p in now) if (p.Value && before.ContainsKey(p.Key)) { Send(p.Key.Item1, "OnTriggerStay", p.Key.Item2); Send(p.Key.Item2, "OnTriggerStay", p.Key.Item1); }
			foreach (var p in before)
				if (p.Value && !now.ContainsKey(p.Key) && p.Key.Item1.Live() && p.Key.Item2.Live()) { Send(p.Key.Item1, "OnTriggerExit", p.Key.Item2); Send(p.Key.Item2, "OnTriggerExit", p.Key.Item1); }
		}

		internal static Collider[] All() {
			List<Collider> live = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) if (c.enabled) live.Add(c);
			return live.ToArray();
		}
		internal static bool Ignored(Collider a, Collider b) { return ignored.Contains((a, b)); }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		static void Send(Collider c, string message, object arg) {
			if (c.Live()) c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
		static Collision Hit(Collider other, Rigidbody otherBody, Rigidbody myBody, Vector3 point, Vector3 normal) {
			Vector3 mine = myBody != null ? myBody.v : Vector3.zero, theirs = otherBody != null ? otherBody.v : Vector3.zero;
			return new Collision { collider = other, rigidbody = otherBody, relativeVelocity = mine - theirs, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
		}
		// Where a met b this step, and b's surface normal there (pointing toward a): along a's motion
		// relative to b when one moved (the faster one is a), else across the face of least overlap.
		static void Contact(Box a, Box b, Rigidbody ra, Rigidbody rb, out Vector3 point, out Vector3 normal) {
			Vector3 ma = ra != null ? ra.moved : Vector3.zero, mb = rb != null ? rb.moved : Vector3.zero, d = ma - mb;
			if (mb.sqrMagnitude > ma.sqrMagnitude) { Contact(b, a, rb, ra, out point, out normal); normal = -normal; return; }
			Vector3 half = (a.max - a.min) * 0.5f, centre = (a.min + a.max) * 0.5f;
			float t;
			if (d != Vector3.zero && Box.Around((b.min + b.max) * 0.5f, (b.max - b.min) * 0.5f + half).Cast(centre - d, d, out t, out normal) && t <= 1) {
				point = b.Clamp(centre - d + d * t);
				return;
			}
			Vector3 lo = new Vector3(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y), Math.Max(a.min.z, b.min.z));
			Vector3 hi = new Vector3(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y), Math.Min(a.max.z, b.max.z));
			Vector3 o = hi - lo, side = centre - (b.min + b.max) * 0.5f;
			point = (lo + hi) * 0.5f;
			if (o.x <= o.y && o.x <= o.z) normal = new Vector3(Mathf.Sign(side.x), 0, 0);
			else if (o.y <= o.z) normal = new Vector3(0, Mathf.Sign(side.y), 0);
			else normal = new Vector3(0, 0, Mathf.Sign(side.z));
		}

		internal struct Box {
			public Vector3 min, max;

			public static Box Around(Vector3 centre, Vector3 half) { return new Box { min = centre - half, max = centre + half }; }
			public Box Shift(Vector3 by) { return new Box { min = min + by, max = max + by }; }
			public Box Union(Box o) {
				return new Box { min = new Vector3(Math.Min(min.x, o.min.x), Math.Min(min.y, o.min.y), Math.Min(min.z, o.min.z)),
					max = new Vector3(Math.Max(max.x, o.max.x), Math.Max(max.y, o.max.y), Math.Max(max.z, o.max.z)) };
			}
			public bool Overlaps(Box o) {
				return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
			}
			public Vector3 Clamp(Vector3 p) {
				return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
			}
			// The ray o + d*t enters the box at t >= 0 through the face with normal n; a ray that
			// starts inside does not hit it.
			public bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 n) {
				float[] O = { o.x, o.y, o.z }, D = { d.x, d.y, d.z }, L = { min.x, min.y, min.z }, H = { max.x, max.y, max.z };
				float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++) {
					if (D[i] == 0) { if (O[i] < L[i] || O[i] > H[i]) t1 = -1; continue; }
					float a = (L[i] - O[i]) / D[i], b = (H[i] - O[i]) / D[i];
					if (a > b) { float s = a; a = b; b = s; }
					if (a > t0) { t0 = a; axis = i; }
					if (b < t1) t1 = b;
				}
				t = t0;
				float sign = axis >= 0 && D[axis] > 0 ? -1 : 1;
				n = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
				return axis >= 0 && t0 >= 0 && t0 <= t1;
			}
		}

		sealed class PairEq : IEqualityComparer<(Collider, Collider)> {
			public bool Equals((Collider, Collider) x, (Collider, Collider) y) {
				return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2) || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
			}
			public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2); }
		}
	}
}
