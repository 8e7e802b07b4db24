// Stand-in for the Unity engine: UnityEngine.Time, driven by the host's frames, headless.
namespace UnityEngine
{
    public static class Time
    {
        internal static double Realtime;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;

        public static int frameCount { get; internal set; }

        public static float realtimeSinceStartup => (float)Realtime;
    }
}
