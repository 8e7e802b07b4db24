// Stand-in for the Unity engine: UnityEngine.Screen, headless.
namespace UnityEngine
{
    public static class Screen
    {
        public static Resolution currentResolution => new Resolution { width = Host.ScreenWidth, height = Host.ScreenHeight };
    }
}
