/*
 * Tests AdManager against the fake ad network, judging it by what it writes to the console log.
 * Initialize starts a fresh run, makes the network fill requests, and sets up a single Admob
 * provider whose banner unit each test picks. Tests then count log lines to see requests, shows,
 * hides and opens. They also subscribe to OnClosed to count closes.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Example;
using GoogleMobileAds.Api;
using UnityUtilities;
using UnityUtilities.Models;
using Xunit;

namespace Game.Tests
{
    public class AdManagerTests
    {
        /// <summary>
        /// Setting AdNetwork.Answer must come after GameRun.Start, which resets it to Error. A null
        /// bannerUnit leaves Admob with no banner unit, which makes banners unsupported.
        /// </summary>
        private static StringWriter Initialize(string bannerUnit)
        {
            var log = GameRun.Start();
            AdNetwork.Answer = AdAnswer.Fill;
            AdManager.Initialize(new AdSettings
            {
                AutoRefreshBanner = true,
                AutoRefreshBannerInterval = 30,
                Providers = new Dictionary<AdProviderName, AdProvider>
                {
                    { AdProviderName.Admob, new AdProvider { Name = AdProviderName.Admob, BannerUnitId = bannerUnit, FullscreenUnitId = "full" } }
                }
            });
            return log;
        }

        private static int Count(StringWriter log, string text)
        {
            // Regex.Escape makes the brackets in texts like "[ads] banner show" match literally.
            // The result is the number of non-overlapping matches in the whole log so far.
            return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
        }

        [Fact]
        public void BannerLoadsShowsHidesAndRefreshesAfterItsInterval()
        {
            var log = Initialize("banner");
            var ads = AdManager.Instance;
            ads.RequestBanner(AdProviderName.Admob);
            Assert.True(ads.IsReady(AdProviderName.Admob, AdType.Banner));
            Assert.Contains("[ads] banner show", log.ToString());
            ads.HideBanner();
            Assert.Contains("AdManager banner hidden.", log.ToString());
            ads.ShowBanner();
            Assert.Contains("AdManager banner shown.", log.ToString());

            // The interval is 30 seconds. At 29.5 seconds only the first request has been logged,
            // and the next second passes 30, so a refresh request follows.
            Player.Wait(29.5f);
            Assert.Equal(1, Count(log, "AdManager request banner."));
            Player.Wait(1f);
            Assert.Equal(2, Count(log, "AdManager request banner."));
        }

        [Fact]
        public void FullscreenShowsOnceLoadedAndIsSpentWhenClosed()
        {
            var log = Initialize("banner");
            var ads = AdManager.Instance;
            var closed = 0;
            ads.OnClosed += (provider, type) => closed++;
            // With true, the ad is shown as soon as it loads. The fake network closes it within
            // the same call, so closed is already 1 and nothing is left to show.
            ads.RequestFullscreen(AdProviderName.Admob, true);
            Assert.Equal(1, closed);
            Assert.False(ads.IsReady(AdProviderName.Admob, AdType.Fullscreen));

            // Without the flag the ad only loads: it is ready, and the opened count stays at the 1
            // from the earlier request.
            ads.RequestFullscreen(AdProviderName.Admob);
            Assert.True(ads.IsReady(AdProviderName.Admob, AdType.Fullscreen));
            Assert.Equal(1, Count(log, "AdManager fullscreen opened."));
            // The first call spends the ad and the second finds nothing loaded. Opened therefore
            // counts 2, one for each request. Interstitial create also counts 2, since each
            // request creates one.
            ads.ShowFullscreen();
            ads.ShowFullscreen();
            Assert.Equal(2, Count(log, "AdManager fullscreen opened."));
            Assert.Equal(2, closed);
            Assert.Equal(2, Count(log, "[ads] interstitial create"));
            Assert.False(ads.IsReady(AdProviderName.Admob, AdType.Fullscreen));
        }

        [Fact]
        public void UnsupportedAdsAreRefusedAndRepeatedInitializeIgnored()
        {
            var log = Initialize(null);
            // The manager is already initialized, so this second call is ignored and the banner
            // unit stays unset.
            AdManager.Initialize(new AdSettings
            {
                Providers = new Dictionary<AdProviderName, AdProvider>
                {
                    { AdProviderName.Admob, new AdProvider { Name = AdProviderName.Admob, BannerUnitId = "banner" } }
                }
            });
            var ads = AdManager.Instance;
            ads.RequestBanner(AdProviderName.Admob);
            ads.InitVideo(AdProviderName.Admob);
            Assert.Contains("AdManager doesn't support Admob banner or AdSettings error.", log.ToString());
            Assert.Contains("AdManager doesn't support Admob video or AdSettings error.", log.ToString());
            // The refused banner request never reaches the network, so no "[ads] banner" line is
            // logged.
            Assert.DoesNotContain("[ads] banner", log.ToString());
            Assert.False(ads.IsReady(AdProviderName.Admob, AdType.Banner));
        }
    }
}
