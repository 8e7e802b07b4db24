/*
 * Reports the device's ISO two-letter region code and two-letter language code, taken from .NET's
 * current RegionInfo and current culture.
 */
using System.Globalization;

namespace UnityUtilities
{
    public static class EnvironmentInfo
    {
        public static string TwoLetterISORegionName
        {
            get { return RegionInfo.CurrentRegion.TwoLetterISORegionName; }
        }

        public static string LanguageName
        {
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
        }
    }
}
