/*
 * Drives the splash screen. It starts the ad and analytics SDKs, logs in the tracker with the
 * install referrer's utm_source, requests a fullscreen ad, and then navigates to the guide or game
 * scene. Navigation starts from the ad closing or failing, from having no mobile platform, or from
 * a 10 second timeout that a loaded ad cancels. A dot animation in Update shows it is waiting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityUtilities;
using UnityUtilities.Android;
using UnityUtilities.Diagnostics;
using UnityUtilities.Models;

public class SplashSceneController : MonoBehaviour
{
    public Animator SplashAnimator;
    public Text WaitingTips;
    /// <summary>
    /// Shown instead of the common tip when the referrer contains one of the campaign markers
    /// checked in Update.
    /// </summary>
    private const string WaitingTipsString = "We are comfirming your rewards, please waiting";
    private bool _adInitialized;

    private const string CommonWaitingTipsString = "Game resources loading";

    private string installReferrer;
    /// <summary>
    /// Cycles 0 to 3 and sets how many dots follow the tip.
    /// </summary>
    private int _ellipsisCount;
    private float _lastTime;

    private void Start()
    {
        // Started by name so that OnFullscreenAdLoaded can stop it with StopCoroutine("Timeout").
        StartCoroutine("Timeout");
        Supersonic.Agent.start();
        Supersonic.Agent.reportAppStarted();
        installReferrer = PackageManager.GetInstallReferrer();
        Debugger.Debug("this is refferrer" + installReferrer);
        AeTracker.Initialize(AndroidPackageManager.GetAppVersion());

        if (!string.IsNullOrEmpty(installReferrer))
        {
            // Either branch captures utm_source: "utm_source=abc&utm_medium=x" fills group 1 with
            // "abc", and "utm_medium=x&utm_source=abc" fills group 2 with "abc".
            string referrerPattern = "utm_source=(.*?)&|utm_source=(.*?)$";

            Match match = Regex.Match(installReferrer, referrerPattern);

            if (match.Success)
            {
                // Group 1 is set only when the "&" branch matched.
                if (match.Groups[1].Success)
                {
                    AeTracker.Login(match.Groups[1].Value);
                    Debugger.Debug(match.Groups[1].Value);
                }
                else
                {
                    AeTracker.Login(match.Groups[2].Value);
                    Debugger.Debug(match.Groups[2].Value);
                }
            }
            else
            {
                // A referrer with no utm_source logs in under a fixed marker instead.
                AeTracker.Login("MatchReferrerFaild");
                Debugger.Debug(installReferrer);
            }
        }
        else {
            // A null or empty referrer is passed to Login as it is.
            AeTracker.Login(installReferrer);
            Debugger.Debug(installReferrer);
        }
        _adInitialized = true;
        if (_adInitialized)
        {
            string adId = null;
            // The fullscreen unit id is chosen by which campaign marker the referrer contains;
            // tapjoy is checked first.
            if (!string.IsNullOrEmpty(installReferrer) && installReferrer.Contains("zombie_vr_tapjoy"))
            {
                //AdId that wll penetrate tapjoy
                adId = "YOUR_ADMOB_FULLSCREEN_UNIT_ID_TAPJOY";
            }
            else if(!string.IsNullOrEmpty(installReferrer) && installReferrer.Contains("zombie_vr_sonic"))
            {
                //AdId that wll penetrate sonic
                adId = "YOUR_ADMOB_FULLSCREEN_UNIT_ID_SONIC";
            }
            else
            {
                //AdId that wll not penetrate both
                adId = "YOUR_ADMOB_FULLSCREEN_UNIT_ID_DEFAULT";
            }
			AdManager.Initialize(new AdSettings
			{
				AutoRefreshBanner = false,
				Providers = new Dictionary<AdProviderName, AdProvider>
				{
					{
						AdProviderName.Admob,new AdProvider
						{
							Name = AdProviderName.Admob,
							FullscreenUnitId = adId
						}
					}
				}
			});
			AdManager.Instance.OnLoaded += OnFullscreenAdLoaded;
			// A failed load is treated like a closed ad, so it still leads to Navigate.
			AdManager.Instance.OnFailed += OnFullscreenAdClosed;
			AdManager.Instance.OnClosed += OnFullscreenAdClosed;
		}

        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAgent.Instance.onStartSession(FlurryAnalysisHelper.Instance.FLURRY_API);
            FlurryAnalysisHelper.Instance.IsOnSession = true;
            if (_adInitialized)
            {
                // After this request, navigation comes from OnFullscreenAdLoaded followed by the
                // ad closing, from a failure, or from the timeout.
                AdManager.Instance.RequestFullscreen(AdProviderName.Admob, 100,false);
            }
            else
            {
                OnFullscreenAdClosed(AdProviderName.Admob, AdType.Fullscreen);
            }
        }
        else
        {
            // Off mobile no ad is requested, and navigation starts at once.
            OnFullscreenAdClosed(AdProviderName.Admob, AdType.Fullscreen);
        }
        // Launch count is raised and saved on every splash start.
        SharedModel.Instance.LaunchTimes++;
        SharedModel.Instance.Save();
    }

    /// <summary>
    /// Analytics sessions end on pause and restart on resume only on Android and iPhone; the ad
    /// agent is told on every platform.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.onEndSession();
                FlurryAnalysisHelper.Instance.IsOnSession = false;
            }

            Supersonic.Agent.onPause();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.onStartSession(FlurryAnalysisHelper.Instance.FLURRY_API);
                FlurryAnalysisHelper.Instance.IsOnSession = true;
            }

            Supersonic.Agent.onResume();
        }
    }

    private void Update()
    {
        // realtimeSinceStartup ignores timeScale, so the dots advance every half second even when
        // paused; the count runs 1, 2, 3, 0 and repeats.
        if (Time.realtimeSinceStartup - _lastTime >= 0.5f)
        {
            _lastTime = Time.realtimeSinceStartup;
            _ellipsisCount++;
            if (_ellipsisCount > 3)
            {
                _ellipsisCount = 0;
            }
            string message;
            if (!string.IsNullOrEmpty(installReferrer) && (installReferrer.Contains("zombie_vr_sonic") || installReferrer.Contains("zombie_vr_tapjoy")))
            {
                message = WaitingTipsString;
            }
            else
            {
                message = CommonWaitingTipsString;
            }
            for (var i = 0; i < _ellipsisCount; i++)
            {
                message += ".";
            }
            WaitingTips.text = message;
        }
    }

    private IEnumerator Navigate()
    {
        if (_adInitialized)
        {
            // Removing the handlers stops later ad events from starting this coroutine again.
            AdManager.Instance.OnLoaded -= OnFullscreenAdLoaded;
            AdManager.Instance.OnFailed -= OnFullscreenAdClosed;
            AdManager.Instance.OnClosed -= OnFullscreenAdClosed;
        }

        WaitingTips.gameObject.SetActive(false);
        ConfigModel.LoadConfig();
        // Replays splashout from its start, and the 1.2 second wait lets it play before the scene
        // changes.
        SplashAnimator.Play("splashout", -1, 0);
        yield return new WaitForSeconds(1.2f);

        // GuideShown is set by GuideSceneController, so the guide appears only until it has been
        // seen once.
        if (SharedModel.Instance.GuideShown)
        {
            SceneManager.LoadScene("birthplace");
        }
        else
        {
            SceneManager.LoadScene("GuideScene");
        }
    }

    private IEnumerator Timeout()
    {
        yield return new WaitForSeconds(10f);
        StartCoroutine(Navigate());
    }

    private void OnFullscreenAdLoaded(AdProviderName provider, AdType type)
    {
        // Stops the timeout so it cannot leave the scene while the ad is showing; navigation then
        // waits for the close event.
        StopCoroutine("Timeout");
        AdManager.Instance.ShowFullscreen();
    }

    private void OnFullscreenAdClosed(AdProviderName provider, AdType type)
    {
        StartCoroutine(Navigate());
    }
}
