// Stand-in for UnityEngine.Time: game time advanced by EngineLoop.Tick, and real time from a stopwatch.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime;

        /// <summary>Game time at the start of this frame.</summary>
        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }

        /// <summary>Real seconds since the engine started (wall clock, not game time).</summary>
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            s_UnscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            s_DeltaTime = dt;
            s_Time += s_DeltaTime;
        }

        internal static void ResetState()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = 0f;
        }
    }
}
