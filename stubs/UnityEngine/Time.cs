// Stand-in for UnityEngine.Time: game time advanced by EngineLoop.Tick, and real time from a stopwatch.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_TimeSinceLevelLoad;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;
        static int s_FrameCount;

        /// <summary>Game time at the start of this frame (scaled by timeScale).</summary>
        public static float time { get { return s_Time; } }
        public static double timeAsDouble { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float timeSinceLevelLoad { get { return s_TimeSinceLevelLoad; } }
        public static float fixedTime { get { return s_Time; } }
        public static float fixedUnscaledTime { get { return s_UnscaledTime; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int captureFramerate { get; set; }
        public static int frameCount { get { return s_FrameCount; } }
        public static int renderedFrameCount { get { return s_FrameCount; } }

        /// <summary>FixedUpdate runs once per frame here, so the fixed step is the frame's deltaTime
        /// (the set value is kept and used before the first frame).</summary>
        public static float fixedDeltaTime
        {
            get { return s_FrameCount > 0 ? s_DeltaTime : s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }
        public static float fixedUnscaledDeltaTime { get { return s_FrameCount > 0 ? s_UnscaledDeltaTime : s_FixedDeltaTime; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        /// <summary>Real seconds since the engine started (wall clock, not game time).</summary>
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
        public static double realtimeSinceStartupAsDouble { get { return s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
            s_TimeSinceLevelLoad += s_DeltaTime;
        }

        internal static void OnLevelLoaded() { s_TimeSinceLevelLoad = 0f; }

        internal static void ResetState()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_TimeSinceLevelLoad = 0f;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_FrameCount = 0;
        }
    }
}
