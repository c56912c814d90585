// Stands in for the Unity engine: simulated time, one frame per host step, never the wall clock.
namespace UnityEngine
{
	/// <summary>
	/// The game's clocks.
	/// </summary>
	public static class Time
	{
		private static float s_Time;
		private static float s_DeltaTime;
		private static float s_RealtimeSinceStartup;
		private static float s_TimeScale = 1.0f;
		private static int s_FrameCount;
		internal static bool s_InFixedUpdate;

		/// <summary>
		/// Scaled seconds since the start.
		/// </summary>
		public static float time
		{
			get { return s_Time; }
		}

		/// <summary>
		/// Scaled seconds of this frame (of this physics step inside FixedUpdate).
		/// </summary>
		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		/// <summary>
		/// The physics step: one per frame, as long as the frame.
		/// </summary>
		public static float fixedDeltaTime
		{
			get { return s_DeltaTime; }
		}

		/// <summary>
		/// Unscaled seconds since the start.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return s_RealtimeSinceStartup; }
		}

		/// <summary>
		/// How fast the scaled clock runs; 0 pauses it.
		/// </summary>
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		/// <summary>
		/// Frames run so far.
		/// </summary>
		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		internal static void BeginFrame(float a_FrameLength)
		{
			s_FrameCount++;
			s_RealtimeSinceStartup += a_FrameLength;
			s_DeltaTime = a_FrameLength * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = 0.0f;
			s_DeltaTime = 0.0f;
			s_RealtimeSinceStartup = 0.0f;
			s_TimeScale = 1.0f;
			s_FrameCount = 0;
		}
	}
}
