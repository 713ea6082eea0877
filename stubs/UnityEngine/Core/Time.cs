// Stand-in for UnityEngine.Time (Unity engine): moves only through Engine.Frame, never the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_time, s_deltaTime, s_unscaledDeltaTime;
        internal static int s_frameCount;
        internal static bool s_inFixedStep;

        /// <summary>
        /// Inside FixedUpdate, Unity returns fixedTime here, but this stub always gives the frame's
        /// time.
        /// </summary>
        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_frameCount; } }

        internal static void Reset()
        {
            s_time = s_deltaTime = s_unscaledDeltaTime = 0f;
            s_frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
