// Stand-in for the Unity engine: UnityEngine.Application (the host's device values), headless.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string DataPath;

        public static RuntimePlatform platform => Host.Platform;

        public static string version => Host.AppVersion;

        public static string persistentDataPath
        {
            get
            {
                if (DataPath == null)
                {
                    // The fallback path is under the system temp folder, unlike Unity's per-app
                    // platform folder.
                    Host.SetDataPath(Path.Combine(Path.GetTempPath(), "UnityPersistentData"));
                }
                return DataPath;
            }
        }
    }
}
