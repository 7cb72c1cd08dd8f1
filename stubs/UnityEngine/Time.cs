// Stand-in for UnityEngine's Time: every frame lasts 1/60 s so runs repeat; game time is scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const double sFrameDuration = 1.0 / 60.0;

		internal static int sFrameCount = 0;
		internal static double sTime = 0.0;
		private static double sRealTime = 0.0;
		private static float sDeltaTime = 0.0f;

		public static float timeScale = 1.0f;

		//! @brief This frame's game time step: 1/60 s times the time scale when the frame began.
		public static float deltaTime
		{
			get { return sDeltaTime; }
		}

		//! @brief Frames all last the same, so the smoothed step is the step itself.
		public static float smoothDeltaTime
		{
			get { return sDeltaTime; }
		}

		public static float fixedDeltaTime
		{
			get { return 0.02f; }
		}

		public static float time
		{
			get { return (float)sTime; }
		}

		//! @brief Seconds of frames run, not scaled by timeScale.
		public static float realtimeSinceStartup
		{
			get { return (float)sRealTime; }
		}

		internal static void Advance()
		{
			sFrameCount++;
			sDeltaTime = (float)(sFrameDuration * timeScale);
			sRealTime += sFrameDuration;
			sTime += sDeltaTime;
		}

		internal static void Reset()
		{
			sFrameCount = 0;
			sTime = 0.0;
			sRealTime = 0.0;
			sDeltaTime = 0.0f;
			timeScale = 1.0f;
		}
	}
}
