// Stand-in for UnityEngine's Time (the engine is not available here); Host.Step advances it.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static double fixedNow;
        internal static bool inFixedStep;
        private static float m_DeltaTime;

        public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
        public static float unscaledTime { get { return (float)now; } }
        /// <summary>
        /// Same clock as unscaledTime; Unity restarts this one at each scene load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return (float)now; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : m_DeltaTime; } internal set { m_DeltaTime = value; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }
}
