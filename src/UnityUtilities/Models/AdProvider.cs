namespace UnityUtilities.Models
{
    public class AdProvider
    {
        public AdProviderName Name { get; set; }

        public string BannerUnitId { get; set; }

        public string FullscreenUnitId { get; set; }

        /// <summary>
        /// True where that type's unit id is set; no provider has video.
        /// </summary>
        public bool SupportAdType(AdType type)
        {
            switch (type)
            {
                case AdType.Banner:
                    return !string.IsNullOrEmpty(BannerUnitId);
                case AdType.Fullscreen:
                    return !string.IsNullOrEmpty(FullscreenUnitId);
                default:
                    return false;
            }
        }
    }
}
