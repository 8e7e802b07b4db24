using UnityEngine;

namespace UnityUtilities
{
    public static class PackageManager
    {
        /// <summary>
        /// The install referrer that the Android side reports; empty elsewhere.
        /// </summary>
        public static string GetInstallReferrer()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return string.Empty;
            }
            using (var bridge = new AndroidJavaClass("com.unityutilities.PackageManager"))
            {
                return bridge.CallStatic<string>("getInstallReferrer") ?? string.Empty;
            }
        }
    }
}
