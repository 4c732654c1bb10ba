// Stand-in for UnityEngine's Time (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class Time
    {
        private static float s_TimeScale = 1f;

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time { get; private set; }

        public static float timeSinceLevelLoad { get; private set; }

        /// <summary>
        /// Unity reads a real clock here; this stub only sums the unscaled deltas passed to
        /// Advance, so it stands still between calls.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float unscaledDelta)
        {
            unscaledDeltaTime = unscaledDelta;
            deltaTime = unscaledDelta * s_TimeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += unscaledDelta;
            frameCount++;
        }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            timeSinceLevelLoad = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
