// Stand-in for the Unity engine: Time, advanced by the host's frame loop (scaled by timeScale).
namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime, smoothDeltaTime, realtimeSinceStartup;
		public static float fixedDeltaTime = 0.02f, timeScale = 1f;
		public static int frameCount;
		// The frame's unscaled time, for what plays in real time (audio).
		internal static float realDeltaTime;

		internal static void BeginFrame(float dt) {
			deltaTime = smoothDeltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += realDeltaTime = dt;
			frameCount++;
		}
		internal static void ResetTime() {
			time = deltaTime = smoothDeltaTime = realtimeSinceStartup = 0f;
			fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0;
		}
	}
}
