// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. Time, advanced by EngineHost.Frame (times kept as doubles).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_level, s_unscaled, s_fixedAcc;
        internal static float s_delta;

        public static float time => (float)s_time;

        public static float timeSinceLevelLoad => (float)s_level;

        public static float deltaTime => s_delta;

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            s_time = s_level = s_unscaled = s_fixedAcc = 0;
            s_delta = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
