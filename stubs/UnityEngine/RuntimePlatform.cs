// Stand-in for the Unity engine: UnityEngine.RuntimePlatform, headless.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }
}
