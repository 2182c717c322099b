// Stand-in for the Unity engine: Time, read from the frame clock that Engine.Frame advances.
using System.Diagnostics;

namespace UnityEngine
{
    public sealed class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        internal static float s_DeltaTime;
        internal static float s_Time;
        internal static int s_FrameCount;

        internal static void BeginFrame(float deltaTime)
        {
            s_FrameCount++;
            s_Time += deltaTime;
            s_DeltaTime = deltaTime;
        }

        public static float deltaTime { get { return s_DeltaTime; } }

        public static float time { get { return s_Time; } }

        public static int frameCount { get { return s_FrameCount; } }

        /// <summary>
        /// Counts from when this class starts its stopwatch, not from application start as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
    }
}
