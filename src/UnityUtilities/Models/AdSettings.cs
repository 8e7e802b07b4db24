/*
 * Ad configuration: banner auto-refresh options and a provider table looked up by name.
 */
using System.Collections.Generic;

namespace UnityUtilities.Models
{
    public class AdSettings
    {
        public bool AutoRefreshBanner { get; set; }

        /// <summary>
        /// Seconds between automatic banner requests.
        /// </summary>
        public float AutoRefreshBannerInterval { get; set; }

        public Dictionary<AdProviderName, AdProvider> Providers { get; set; }

        /// <summary>
        /// Throws KeyNotFoundException for a name not in Providers, and NullReferenceException if
        /// Providers was never set.
        /// </summary>
        public AdProvider this[AdProviderName name]
        {
            get { return Providers[name]; }
        }
    }
}
