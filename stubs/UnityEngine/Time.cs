// Stand-in for Unity's Time (UnityEngine): simulated frame clock advanced by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double clock, unscaledClock; // sums kept in double so that many frames add up exactly enough

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)clock;
        public static int frameCount { get; internal set; }
    }
}
