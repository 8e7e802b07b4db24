/*
 * Runs Google Mobile Ads banners and interstitials from one component that Initialize adds to
 * Initializer.Instance's GameObject and exposes as Instance. Every request first checks AdSettings
 * for the provider and ad type, and only Admob has a loading path. SDK callbacks set the banner
 * and fullscreen flags that ShowBanner, ShowFullscreen and IsReady read, then forward to OnLoaded,
 * OnFailed or OnClosed. Update re-requests the Admob banner on a timer when AutoRefreshBanner is
 * on.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityUtilities.Diagnostics;
using UnityUtilities.Models;

namespace UnityUtilities
{
    public class AdManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so a second Initialize call returns without adding another component; Update
        /// also waits on it.
        /// </summary>
        private static bool _initialized;
        private AdSettings _adSettings;

        //Banners
        private BannerView _currentBanner;
        /// <summary>
        /// The visibility the caller wants; it persists while no banner exists and is applied when
        /// one loads.
        /// </summary>
        private bool _bannerVisible;
        /// <summary>
        /// Whether Show was last called on the current banner; HideBanner calls Hide only when it
        /// is set.
        /// </summary>
        private bool _bannerShown;
        /// <summary>
        /// Set while a banner load is pending; it blocks duplicate requests and pauses the refresh
        /// timer in Update.
        /// </summary>
        private bool _bannerLoading;
        /// <summary>
        /// Set by the first successful banner load and not cleared afterwards, so IsReady keeps
        /// reporting the banner as ready.
        /// </summary>
        private bool _bannerLoaded;
        /// <summary>
        /// Realtime clock of the last banner LoadAd, so the refresh interval ignores
        /// Time.timeScale.
        /// </summary>
        private float _bannerLastRequestTime;

        //Fullscreen
        private InterstitialAd _currentFullscreen;
        private bool _fullScreenLoaded;
        /// <summary>
        /// The autoShow value of the latest fullscreen request.
        /// </summary>
        private bool _showFullscreenAfterLoaded;

        //Video
        private bool _videoInitialized;

        #region Instance

        private AdManager()
        {
        }

        public static AdManager Instance { get; private set; }

        #endregion

        #region Public events

        /// <summary>
        /// Each event starts as a no-op, so handlers invoke it without a null check; assigning with
        /// = replaces that no-op rather than adding to it.
        /// </summary>
        public Action<AdProviderName, AdType> OnLoaded = (a, b) => { };
        public Action<AdProviderName, AdType> OnFailed = (a, b) => { };
        public Action<AdProviderName, AdType> OnClosed = (a, b) => { };

        #endregion

        public static void Initialize(AdSettings settings)
        {
            if (_initialized)
            {
                return;
            }
            Instance = Initializer.Instance.gameObject.AddComponent<AdManager>();
            Instance._adSettings = settings;
            // Defaults to visible so the first banner that loads is shown.
            Instance._bannerVisible = true;

            _initialized = true;
            Debugger.Debug("AdManager initialized.");
        }

        #region Request

        public void RequestBanner(AdProviderName provider)
        {
            if (_bannerLoading)
            {
                Debugger.Debug("AdManager request banner duplicated.");
                return;
            }
            if (!ValidateProvider(provider, AdType.Banner))
            {
                Debugger.Debug(string.Format("AdManager doesn't support {0} banner or AdSettings error.", provider));
                return;
            }
            Debugger.Debug("AdManager request banner.");
            // Set before the switch; only the banner load callbacks clear it.
            _bannerLoading = true;
            switch (provider)
            {
                case AdProviderName.Admob:
                    // One BannerView is kept and reloaded on each request, with its handlers
                    // attached only when it is created.
                    if (_currentBanner == null)
                    {
                        _currentBanner = new BannerView(_adSettings[provider].BannerUnitId, AdSize.Banner,
                            AdPosition.Bottom);
                        SubscribeEvents(_currentBanner);
                    }
                    var adRequest = new AdRequest.Builder().Build();
                    _currentBanner.LoadAd(adRequest);
                    // Refresh timing counts from the request, not the load, so a failed load is
                    // retried after the same interval.
                    _bannerLastRequestTime = Time.realtimeSinceStartup;
                    break;
                default:
                    Debugger.Debug(string.Format("AdManager doesn't support {0} banner or AdSettings error.", provider));
                    break;
            }
        }

        public void ShowBanner()
        {
            _bannerVisible = true;
            // With no banner yet only the wish is stored, and banner_AdLoaded applies it.
            if (_currentBanner != null)
            {
                _currentBanner.Show();
                _bannerShown = true;
                Debugger.Debug("AdManager banner shown.");
            }
        }

        public void HideBanner()
        {
            _bannerVisible = false;
            if (_currentBanner != null && _bannerShown)
            {
                _currentBanner.Hide();
                _bannerShown = false;
                Debugger.Debug("AdManager banner hidden.");
            }
        }

        public void RequestFullscreen(AdProviderName provider, bool autoShow)
        {
            RequestFullscreen(provider, 100, autoShow);
        }

        public void RequestFullscreen(AdProviderName provider, int percentage = 100, bool autoShow = false)
        {
            if (!ValidateProvider(provider, AdType.Fullscreen))
            {
                Debugger.Debug(string.Format("AdManager doesn't support {0} fullscreen or AdSettings error.", provider));
                return;
            }
            Debugger.Debug("AdManager request fullscreen.");
            // Cleared so ShowFullscreen waits for this new load instead of showing the earlier
            // one.
            _fullScreenLoaded = false;
            _showFullscreenAfterLoaded = autoShow;
            switch (provider)
            {
                case AdProviderName.Admob:
                    // An interstitial is single-use: a new one is created once the last one was
                    // closed.
                    if (_currentFullscreen == null)
                    {
                        _currentFullscreen = new InterstitialAd(_adSettings[provider].FullscreenUnitId);
                        SubscribeEvents(_currentFullscreen);
                    }
                    var adRequest = new AdRequest.Builder().Build();
                    _currentFullscreen.LoadAd(adRequest);
                    break;
                default:
                    Debugger.Debug(string.Format("AdManager doesn't support {0} banner or AdSettings error.", provider));
                    break;
            }
        }

        public void ShowFullscreen()
        {
            // Returns silently until Fullscreen_AdLoaded has set the flag.
            if (!_fullScreenLoaded)
            {
                return;
            }
            _currentFullscreen.Show();
            Debugger.Debug("AdManager fullscreen shown.");
        }

        public void InitVideo(AdProviderName provider)
        {
            if (!ValidateProvider(provider, AdType.Video))
            {
                Debugger.Debug(string.Format("AdManager doesn't support {0} video or AdSettings error.", provider));
                return;
            }
            Debugger.Debug("AdManager request video.");
            // The parameterless SubscribeEvents runs at most once, however often InitVideo is
            // called.
            if (!_videoInitialized)
            {
                SubscribeEvents();
                _videoInitialized = true;
            }
        }

        public void ShowVideo(bool reward = false)
        {
        }

        public void PauseVideo()
        {
        }

        public void ResumeVideo()
        {
        }

        public bool IsReady(AdProviderName provider, AdType type)
        {
            // Only Admob banner and fullscreen readiness are tracked; every other provider or type
            // reports false.
            switch (provider)
            {
                case AdProviderName.Admob:
                    switch (type)
                    {
                        case AdType.Banner:
                            return _bannerLoaded;
                        case AdType.Fullscreen:
                            return _fullScreenLoaded;
                        default:
                            return false;
                    }
            }
            return false;
        }

        private void SubscribeEvents(BannerView banner)
        {
            banner.OnAdLoaded += banner_AdLoaded;
            banner.OnAdFailedToLoad += banner_AdFailedToLoad;
        }

        private void UnSubscribeEvents(BannerView banner)
        {
            banner.OnAdLoaded -= banner_AdLoaded;
            banner.OnAdFailedToLoad -= banner_AdFailedToLoad;
            banner.Destroy();
        }

        private void SubscribeEvents(InterstitialAd fullscreen)
        {
            fullscreen.OnAdLoaded += Fullscreen_AdLoaded;
            fullscreen.OnAdFailedToLoad += Fullscreen_AdFailedToLoad;
            fullscreen.OnAdClosed += Fullscreen_AdClosed;
            fullscreen.OnAdOpening += Fullscreen_AdOpened;
        }

        /// <summary>
        /// Detaches every handler before destroying, so the spent interstitial raises nothing
        /// further here.
        /// </summary>
        private void UnSubscribeEvents(InterstitialAd fullscreen)
        {
            fullscreen.OnAdLoaded -= Fullscreen_AdLoaded;
            fullscreen.OnAdFailedToLoad -= Fullscreen_AdFailedToLoad;
            fullscreen.OnAdClosed -= Fullscreen_AdClosed;
            fullscreen.OnAdOpening -= Fullscreen_AdOpened;
            fullscreen.Destroy();
        }

        private void SubscribeEvents()
        {
        }

        #endregion

        #region AdEvents

        void banner_AdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Debugger.Debug("AdManager banner load failed.");
            // Clearing the flag lets the next request or the refresh timer in Update try again.
            _bannerLoading = false;
            OnFailed(AdProviderName.Admob, AdType.Banner);
        }

        void banner_AdLoaded(object sender, EventArgs e)
        {
            Debugger.Debug("AdManager banner loaded.");
            _bannerLoading = false;
            _bannerLoaded = true;
            // Applies the visibility last asked for through ShowBanner or HideBanner, even if it
            // was asked before the load.
            if (_bannerVisible)
            {
                _currentBanner.Show();
                _bannerShown = true;
            }
            else
            {
                _currentBanner.Hide();
                _bannerShown = false;
            }
            OnLoaded(AdProviderName.Admob, AdType.Banner);
        }

        void Fullscreen_AdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            // The interstitial is kept with _fullScreenLoaded false, so the next RequestFullscreen
            // reloads the same object.
            Debugger.Debug("AdManager fullscreen load failed.");
            OnFailed(AdProviderName.Admob, AdType.Fullscreen);
        }

        void Fullscreen_AdLoaded(object sender, EventArgs e)
        {
            _fullScreenLoaded = true;
            // With autoShow the ad opens as soon as it loads, before OnLoaded listeners run.
            if (_showFullscreenAfterLoaded)
            {
                _currentFullscreen.Show();
            }
            Debugger.Debug("AdManager fullscreen loaded.");
            OnLoaded(AdProviderName.Admob, AdType.Fullscreen);
        }

        void Fullscreen_AdOpened(object sender, EventArgs e)
        {
            Debugger.Debug("AdManager fullscreen opened.");
        }

        void Fullscreen_AdClosed(object sender, EventArgs e)
        {
            // The closed ad is spent and destroyed. A new RequestFullscreen is needed before
            // ShowFullscreen works again.
            _fullScreenLoaded = false;
            UnSubscribeEvents(_currentFullscreen);
            _currentFullscreen = null;
            Debugger.Debug("AdManager fullscreen closed.");
            OnClosed(AdProviderName.Admob, AdType.Fullscreen);
        }

        void Video_AdPlayable(bool ready)
        {
            Debugger.Debug("AdManager video loaded.");
        }

        void Video_AdStarted()
        {
            Debugger.Debug("AdManager video started.");
        }

        void Video_AdLog(string message)
        {
            Debugger.Debug(message);
        }

        #endregion

        #region Utils

        private bool ValidateProvider(AdProviderName provider, AdType type)
        {
            // Needs settings, a provider map with an entry for this provider, and that entry's
            // support for the ad type.
            return _adSettings != null
                && _adSettings.Providers != null
                && _adSettings.Providers.ContainsKey(provider)
                && _adSettings.Providers[provider].SupportAdType(type);
        }

        #endregion

        void Update()
        {
            // Nothing runs before Initialize or while a banner load is pending.
            if (!_initialized || _bannerLoading)
            {
                return;
            }
            // With an interval of 30 and the last request at 100 s, a frame at 125 gives 25 and
            // returns, while a frame at 131 gives 31, which GreaterThanOrEquals compares with 30.
            // Before any request the stored time is 0, so the elapsed value is the whole
            // realtimeSinceStartup and can trigger the first Admob request here when
            // AutoRefreshBanner is set.
            if (!(Time.realtimeSinceStartup - _bannerLastRequestTime).GreaterThanOrEquals(_adSettings.AutoRefreshBannerInterval))
            {
                return;
            }
            if (_adSettings.AutoRefreshBanner)
            {
                RequestBanner(AdProviderName.Admob);
            }
        }
    }
}
