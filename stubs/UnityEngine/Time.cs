// Stand-in for Unity's Time (UnityEngine): a fixed 1/30 s frame step scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const double FrameStep = 1.0 / 30.0;
        internal static double timeD, realD;
        static float m_timeScale = 1f;

        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get; private set; } = (float)FrameStep;
        /// <summary>
        /// Equals deltaTime, unsmoothed, unlike Unity.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get; private set; } = (float)FrameStep;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Advances by frame steps only, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realD; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return m_timeScale; }
            set { m_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = (float)FrameStep;
            deltaTime = (float)(FrameStep * m_timeScale);
            timeD += FrameStep * m_timeScale;
            realD += FrameStep;
        }

        internal static void ResetState()
        {
            timeD = realD = 0;
            deltaTime = unscaledDeltaTime = (float)FrameStep;
            frameCount = 0;
            m_timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
