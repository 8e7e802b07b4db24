/*
 * Reports the app's version as Application.version gives it.
 */
using UnityEngine;

namespace UnityUtilities.Android
{
    public static class AndroidPackageManager
    {
        public static string GetAppVersion()
        {
            return Application.version;
        }
    }
}
