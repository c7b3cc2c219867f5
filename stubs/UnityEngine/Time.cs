// Stand-in for Unity's Time: a fixed 1/60 s a frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 60f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Always step times timeScale; Unity measures it from real frame time.
		/// </summary>
		public static float deltaTime { get { return step * timeScale; } }
		public static float unscaledDeltaTime { get { return step; } }

		internal static void Advance()
		{
			time += deltaTime;
			realtimeSinceStartup += step;
			frameCount++;
		}
		internal static void Reset() { time = 0f; realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
	}
}
