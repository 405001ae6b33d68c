// Stand-in for the Unity engine: animation, audio, particles and WWW (states and timers only; nothing is played or drawn).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationCurve {
		internal float[] times, values;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve { times = new[] { timeStart, timeEnd }, values = new[] { valueStart, valueEnd } };
		}
	}

	public class AnimationClip : Object {
		public float length;
		internal List<(string path, Type type, string property, AnimationCurve curve)> curves = new();

		// The clip lasts at least as long as its curves.
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) {
			curves.Add((relativePath, type, propertyName, curve));
			if (curve != null && curve.times.Length > 0) length = Math.Max(length, curve.times[curve.times.Length - 1]);
		}
	}

	public class AnimationState {
		public string name;
		public float time, speed = 1;
		public int layer;
		public WrapMode wrapMode;
		internal AnimationClip clip;
		internal bool playing;

		public float length { get { return clip ? clip.length : 0; } }

		public void AddMixingTransform(Transform mix) { }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> states = new();
		WrapMode mode;

		// Setting it sets every state's wrap mode; states added later start with it.
		public WrapMode wrapMode { get { return mode; } set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; } }

		// The default clip has a state of its own under its name.
		public AnimationState this[string name] {
			get {
				if (clip && states.Find(s => s.clip == clip) == null) AddClip(clip, clip.name);
				return states.Find(s => s.name == name);
			}
		}

		public void AddClip(AnimationClip clip, string newName) {
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = mode });
		}
		public bool Play(string animation) {
			AnimationState st = this[animation];
			if (st == null) return false;
			foreach (AnimationState s in states) if (s != st && s.layer == st.layer) Stop(s);
			st.playing = true;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states) Stop(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.playing = false; s.time = 0; }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
		internal override void EngineAwake() { if (playAutomatically && clip) Play(clip.name); }

		// Once/Default stop and rewind at the end, ClampForever holds at the end, Loop/PingPong go on.
		internal override void EngineUpdate(float deltaTime) {
			if (!enabled) return;
			foreach (AnimationState s in states) {
				if (!s.playing) continue;
				s.time += s.speed * deltaTime;
				if (s.time < s.length) continue;
				if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
				else if (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default) Stop(s);
			}
		}
		internal override void AfterCopy(Component original) { states = states.ConvertAll(s => s.Copy()); }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop, playOnAwake = true;
		float playTime;
		bool playing;

		// Plays for the clip's length, forever when looping.
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = clip; playTime = 0; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		// A temporary "One shot audio" object plays the clip there and is destroyed after its length.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			if (!clip) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource a = (AudioSource)go.AddComponent(typeof(AudioSource));
			a.clip = clip;
			a.Play();
			Destroy(go, clip.length);
		}

		internal override void EngineUpdate(float deltaTime) {
			if (!playing || !enabled) return;
			playTime += Time.realDeltaTime;
			if (!loop && (!clip || playTime >= clip.length)) playing = false;
		}
	}

	public static class AudioListener {
		public static float volume = 1;

		static AudioListener() { Engine.Resetting += () => volume = 1; }
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float minEnergy = 3, maxEnergy = 5, minEmission = 50, maxEmission = 100;
		public Vector3 worldVelocity;
		List<float> energies = new();
		float toEmit;

		public int particleCount { get { return energies.Count; } }

		// Counts and energies are the middle of their ranges.
		public void Emit() { for (int i = (int)((minEmission + maxEmission) / 2); i > 0; i--) energies.Add((minEnergy + maxEnergy) / 2); }
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { energies.Add(energy); }

		// Particles live their energy; while emit is on, (minEmission+maxEmission)/2 are born per second.
		internal override void EngineUpdate(float deltaTime) {
			for (int i = 0; i < energies.Count; i++) energies[i] -= deltaTime;
			energies.RemoveAll(e => e <= 0);
			if (!emit) { toEmit = 0; return; }
			for (toEmit += (minEmission + maxEmission) / 2 * deltaTime; toEmit >= 1; toEmit--) energies.Add((minEnergy + maxEnergy) / 2);
		}
		internal override void AfterCopy(Component original) { energies = new List<float>(); }
	}

	// A real HTTP GET, started at construction and finished in the background.
	public class WWW {
		static readonly HttpClient http = new();
		readonly Task task;
		byte[] body;
		string err;

		public WWW(string url) { task = Get(url); }

		public bool isDone { get { return task.IsCompleted; } }
		// Null on success, the failure's message otherwise (e.g. "404 Not Found").
		public string error { get { return isDone ? err : null; } }
		public string text { get { return isDone && body != null ? Encoding.UTF8.GetString(body) : ""; } }
		public string data { get { return text; } }

		async Task Get(string url) {
			try {
				using HttpResponseMessage r = await http.GetAsync(url);
				body = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) { err = e.Message; }
		}

		// Percent-encoding with spaces as '+'.
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
