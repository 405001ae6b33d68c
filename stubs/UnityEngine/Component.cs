// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, the base classes of every script.
using System;
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject gameObjectValue;
		internal bool awoken;

		/// <summary>
		/// Unlike Unity, which throws when a destroyed component is used, this stub keeps the
		/// object reference after Destroy, so these properties still answer.
		/// </summary>
		public GameObject gameObject { get { return gameObjectValue; } internal set { gameObjectValue = value; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
		public bool CompareTag(string tag) { return gameObjectValue.CompareTag(tag); }

		// Per-frame engine work of the stand-in's own components (animation time, particles, audio), and what
		// they do once when their object first wakes in the scene.
		internal virtual void EngineUpdate(float deltaTime) { }
		internal virtual void EngineAwake() { }
		// Called on a copy made by Instantiate after its fields were copied.
		internal virtual void AfterCopy(Component original) { }

		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObjectValue.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObjectValue.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return gameObjectValue.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObjectValue.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObjectValue.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObjectValue.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { gameObjectValue.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName) { gameObjectValue.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { gameObjectValue.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { gameObjectValue.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessageUpwards(methodName, value, options); }

		public Renderer renderer { get { return gameObjectValue.renderer; } }
		public Rigidbody rigidbody { get { return gameObjectValue.rigidbody; } }
		public AudioSource audio { get { return gameObjectValue.audio; } }
		public Animation animation { get { return gameObjectValue.animation; } }
		public Camera camera { get { return gameObjectValue.camera; } }
		public Light light { get { return gameObjectValue.light; } }
		public Collider collider { get { return gameObjectValue.collider; } }
		public GUIText guiText { get { return gameObjectValue.guiText; } }
		public GUITexture guiTexture { get { return gameObjectValue.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return gameObjectValue.particleEmitter; } }
	}

	public class Behaviour : Component {
		internal bool enabledValue = true;
		public bool enabled {
			get { return enabledValue; }
			set {
				if (value == enabledValue) return;
				enabledValue = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		/// <summary>
		/// Only the IEnumerator form is given. Unity can also start a coroutine by method name and
		/// offers StopCoroutine and StopAllCoroutines, which this stub lacks.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeTime;
		internal int resumeFrame;
		internal bool done;
	}
}
