// Stand-in for the Unity engine: the host's side that Unity itself would play. A host (a test, the example) builds
// the scene, then drives the frame loop with Step/Run; scripts get their messages, coroutines and invokes from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
		class PendingDestroy { public Object target; public float time; }

		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<PendingDestroy> destroys = new List<PendingDestroy>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		static float fixedTime;
		static bool inFrame;

		// Clears static state of the stand-in's parts (each subscribes from its static constructor).
		internal static event Action Resetting;
		// The level last asked for by Application.LoadLevel (a name or an index), and whether Quit was asked.
		public static object LevelRequested;
		public static bool QuitRequested;
		// Every error logged (Debug.LogError, a missing required receiver, an exception thrown by a script).
		public static List<string> Errors = new List<string>();

		public static void Reset() {
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Errors.Clear();
			fixedTime = 0f; inFrame = false;
			LevelRequested = null; QuitRequested = false;
			Time.ResetTime(); Input.ResetInput(); PlayerPrefs.DeleteAll();
			Screen.width = 1024; Screen.height = 768; Screen.fullScreen = false; Screen.showCursor = true; Screen.lockCursor = false;
			if (Resetting != null) Resetting();
		}

		// Marks a GameObject (and everything under it) as an asset outside the scene: a prefab that gets no messages.
		public static GameObject MarkAsset(GameObject prefab) { prefab.asset = true; return prefab; }
		internal static bool IsAsset(GameObject g) { return g.transform.root.gameObject.asset; }

		// Runs frames of dt seconds until the given seconds of real time have passed or stop() is true.
		public static bool Run(float seconds) { return Run(seconds, null); }
		public static bool Run(float seconds, Func<bool> stop) {
			for (int frames = (int)Math.Round(seconds * 60f); frames > 0; frames--) {
				Step(1f / 60f);
				if (stop != null && stop()) return true;
			}
			return false;
		}
		public static void Step() { Step(1f / 60f); }

		// One frame: Awake/Start, fixed steps with physics, Update, coroutines, Invoke, engine components,
		// LateUpdate, visibility messages, OnGUI, then the frame's Destroy calls.
		public static void Step(float dt) {
			inFrame = true;
			Time.BeginFrame(dt);
			foreach (GameObject g in SceneObjects()) if (g.activeInHierarchy) Wake(g);
			foreach (MonoBehaviour mb in Live()) StartOnce(mb);
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime * 0.999f) {
				fixedTime -= Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Live()) if (StartOnce(mb)) Call(mb, "FixedUpdate", null, false);
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = frameDelta;
			}
			foreach (MonoBehaviour mb in Live()) if (StartOnce(mb)) Call(mb, "Update", null, false);
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { Stop(co); continue; }
				if (Ready(co)) Advance(co);
			}
			RunInvokes();
			foreach (GameObject g in SceneObjects())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (c) c.EngineUpdate(Time.deltaTime);
			foreach (MonoBehaviour mb in Live()) if (StartOnce(mb)) Call(mb, "LateUpdate", null, false);
			Renderer.SendVisibility();
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Live()) if (StartOnce(mb)) Call(mb, "OnGUI", null, false);
			foreach (PendingDestroy d in destroys.ToArray())
				if (d.time <= Time.time) { destroys.Remove(d); DestroyNow(d.target); }
			Input.EndFrame();
			inFrame = false;
		}

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static List<GameObject> SceneObjects() { return objects.FindAll(g => !g.destroyed && !IsAsset(g)); }
		static List<MonoBehaviour> Live() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in SceneObjects())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}
		static bool Alive(MonoBehaviour mb) { return mb && mb.enabledValue && mb.awoken && mb.gameObject.activeInHierarchy; }
		static bool StartOnce(MonoBehaviour mb) {
			if (!Alive(mb)) return false;
			if (!mb.started) { mb.started = true; Call(mb, "Start", null, false); }
			return Alive(mb);
		}
		static void Wake(GameObject g) {
			foreach (Component c in g.components.ToArray()) {
				if (c.awoken || !g.activeInHierarchy) continue;
				c.awoken = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) { c.EngineAwake(); continue; }
				Call(mb, "Awake", null, false);
				if (mb && mb.enabledValue && g.activeInHierarchy) Call(mb, "OnEnable", null, false);
			}
		}
		internal static void Added(Component c) {
			// Awake and OnEnable run at once only while a frame is running. A script added between
			// frames, as the example builds its scene, wakes at the start of the next Step. Unity,
			// by contrast, calls Awake as soon as the script is added to an active object.
			if (inFrame && c is MonoBehaviour && !IsAsset(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c.gameObject);
		}
		internal static void ActivationChanged(GameObject g, bool before) {
			bool now = g.activeInHierarchy;
			if (now == before || IsAsset(g)) return;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.awoken) continue;
				if (!now) StopCoroutines(mb);
				if (!mb.enabledValue) continue;
				Call(mb, now ? "OnEnable" : "OnDisable", null, false);
			}
			if (now && inFrame) Wake(g);
		}
		internal static void EnabledChanged(Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.awoken && mb.gameObject.activeInHierarchy) Call(mb, mb.enabledValue ? "OnEnable" : "OnDisable", null, false);
		}

		internal static Type FindType(string name) {
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes()) if (t.Name == name && typeof(Component).IsAssignableFrom(t)) found = t;
			return types[name] = found;
		}

		// Finds a message by name on the script (public or not, through its base classes) and calls it;
		// one that returns IEnumerator is started as a coroutine. Does nothing when there is no such method.
		static MethodInfo[] Methods(Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methods[key] = list.ToArray();
		}
		internal static bool Has(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }
		internal static void Call(MonoBehaviour mb, string name, object arg, bool hasArg) {
			MethodInfo[] found = Methods(mb.GetType(), name);
			if (found.Length == 0) return;
			MethodInfo m = Array.Find(found, x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? found[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt)) arg = Convert.ChangeType(arg, pt);
				args[0] = arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg;
			}
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogError(e.InnerException.ToString()); return; }
			if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
		}
		internal static void Send(List<GameObject> targets, string name, object arg, SendMessageOptions options) {
			int receivers = 0;
			foreach (GameObject g in targets) {
				if (g.destroyed || !g.activeInHierarchy || IsAsset(g)) continue;
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb || !Has(mb, name)) continue;
					receivers++;
					Call(mb, name, arg, arg != null);
				}
			}
			if (receivers == 0 && options == SendMessageOptions.RequireReceiver) LogError("SendMessage " + name + " has no receiver!");
		}
		internal static void LogError(string message) {
			Errors.Add(message);
			Console.Error.WriteLine(message);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co) {
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogError(e.ToString()); more = false; }
			if (!more || !co.owner) { Stop(co); return; }
			object y = co.routine.Current;
			if (y is IEnumerator) y = StartCoroutine(co.owner, (IEnumerator)y);
			co.waitFor = y;
			co.resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds) co.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
		}
		static bool Ready(Coroutine co) {
			object y = co.waitFor;
			if (y is WaitForSeconds) return Time.time >= co.resumeTime;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is WWW) return ((WWW)y).isDone;
			return Time.frameCount >= co.resumeFrame;
		}
		static void Stop(Coroutine co) { co.done = true; coroutines.Remove(co); }
		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner) Stop(co);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) {
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) {
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}
		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				for (int n = 0; n < 1000 && invokes.Contains(i) && i.time <= Time.time; n++) {
					if (!i.owner) { invokes.Remove(i); break; }
					if (i.rate < 0f) invokes.Remove(i);
					else i.time += Math.Max(i.rate, 0.0001f);
					Call(i.owner, i.method, null, false);
					if (i.rate <= 0f) break;
				}
			}
		}

		internal static void ScheduleDestroy(Object target, float delay) {
			destroys.Add(new PendingDestroy { target = target, time = Time.time + delay });
		}
		internal static void DestroyNow(Object target) {
			if (target.destroyed) return;
			GameObject g = target as GameObject;
			if (g != null) {
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray()) Retire(c, active);
				Transform p = g.transform.parent;
				if (p != null) p.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
			} else if (target is Component) {
				Component c = (Component)target;
				// Destroying a Transform is silently ignored here. Unity also refuses it, but logs
				// an error.
				if (c is Transform) return;
				Retire(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			} else target.destroyed = true;
		}
		static void Retire(Component c, bool active) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && !IsAsset(mb.gameObject)) {
				if (active && mb.enabledValue) Call(mb, "OnDisable", null, false);
				Call(mb, "OnDestroy", null, false);
				StopCoroutines(mb);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}

		// Instantiate: copies the whole hierarchy with its components' fields; references to objects inside the
		// copied hierarchy point at the copies. Scripts keep what Unity serializes (public or [SerializeField]).
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject copy = CloneTree(source, null, map, pairs);
			copy.name = source.name + "(Clone)";
			copy.transform.localPositionValue = position ?? source.transform.position;
			copy.transform.localRotationValue = rotation ?? source.transform.rotation;
			foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
			foreach (Component[] pair in pairs) pair[1].AfterCopy(pair[0]);
			if (inFrame) {
				List<GameObject> tree = new List<GameObject>();
				copy.Collect(tree);
				// As with added scripts, a copy made between frames wakes at the next Step,
				// whereas Unity's Instantiate calls Awake on an active copy before it returns.
				foreach (GameObject g in tree) if (g.activeInHierarchy) Wake(g);
			}
			return map[original];
		}
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag; copy.layer = source.layer; copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			if (parent != null) { ct.parentValue = parent; parent.children.Add(ct); }
			ct.localPositionValue = st.localPositionValue; ct.localRotationValue = st.localRotationValue; ct.localScaleValue = st.localScaleValue;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component cc = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				if (c is Behaviour) ((Behaviour)cc).enabledValue = ((Behaviour)c).enabledValue;
				map[c] = cc;
				pairs.Add(new Component[] { c, cc });
			}
			foreach (Transform child in st.children) CloneTree(child.gameObject, ct, map, pairs);
			return copy;
		}
		static bool Serialized(FieldInfo f) {
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}
		// A script added to the scene gets what the scene's data holds for the serialized fields its author left
		// empty: an empty array, and an instance of a [Serializable] class in a field or an array element.
		internal static void FillSerialized(object target, int depth) {
			foreach (FieldInfo f in SerializedFields(target.GetType())) f.SetValue(target, Filled(f.GetValue(target), f.FieldType, depth));
		}
		static object Filled(object value, Type type, int depth) {
			if (type.IsArray && type.GetArrayRank() == 1) {
				Array a = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
				for (int i = 0; i < a.Length; i++) a.SetValue(Filled(a.GetValue(i), type.GetElementType(), depth), i);
				return a;
			}
			// Unity serializes no deeper than seven levels.
			if (depth >= 7 || !type.IsClass || type.IsAbstract || typeof(Object).IsAssignableFrom(type) || type.Assembly == typeof(object).Assembly || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
			value = value ?? Activator.CreateInstance(type, true);
			FillSerialized(value, depth + 1);
			return value;
		}
		// The serialized fields of the type and its bases, down to the engine's own base classes.
		static IEnumerable<FieldInfo> SerializedFields(Type type) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) yield return f;
		}
		static void CopyFields(object source, object copy, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in SerializedFields(source.GetType())) f.SetValue(copy, CopyValue(f.GetValue(source), map));
		}
		static object CopyValue(object value, Dictionary<Object, Object> map) {
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object) { Object mapped; return map.TryGetValue((Object)value, out mapped) ? mapped : value; }
			if (value is Array) {
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly) {
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
