// Stand-in for the Unity engine: UnityEngine.Random (seeded, deterministic), headless.
namespace UnityEngine
{
    public static class Random
    {
        private const int Steps = 1 << 24;
        /// <summary>
        /// Fixed seed 0, unlike Unity's random seed per run.
        /// </summary>
        private static System.Random _random = new System.Random(0);

        internal static void Reset() => _random = new System.Random(0);

        public static float Range(float min, float max) => min + (max - min) * _random.Next(Steps + 1) / Steps;

        public static int Range(int min, int max) => min < max ? _random.Next(min, max) : min;
    }
}
