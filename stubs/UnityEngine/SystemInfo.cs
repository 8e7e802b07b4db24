// Stand-in for the Unity engine: UnityEngine.SystemInfo (the host's device values), headless.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel => Host.DeviceModel;

        public static string operatingSystem => Host.OperatingSystem;
    }
}
