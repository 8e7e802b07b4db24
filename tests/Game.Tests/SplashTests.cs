/*
 * Runs the splash scene under different platforms, install referrers and ad answers. The first
 * test reads the login tracking command from the log to find the channel taken from utm_source.
 * The others time how long the splash waits, which scene it loads on first and later launches, and
 * how its waiting text animates. Host.LoadedScenes lists only the scenes loaded now, so a list
 * holding just GuideScene means the splash has been replaced.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SplashTests
    {
        [Theory]
        [InlineData("utm_source=abc&utm_medium=cpc", "abc")]
        [InlineData("utm_medium=cpc&utm_source=abc", "abc")]
        [InlineData("utm_medium=cpc", "MatchReferrerFaild")]
        public void ReferrerGivesTheLoginChannel(string referrer, string channel)
        {
            // The referrer is only read on Android, where the host answers the install-referrer
            // call with this string.
            var log = GameRun.Start(RuntimePlatform.Android, referrer);
            GameRun.Load("Splash");
            Player.Wait(Player.FrameTime);
            // Exactly one tracking line may be logged. The channel is the utm_source value
            // wherever it sits in the referrer, or MatchReferrerFaild when it is absent.
            var login = log.ToString().Split('\n').Single(l => l.StartsWith("this is trackingCmd"));
            Assert.Contains("&ChannelId=" + channel + "&", login);
        }

        [Theory]
        [InlineData(RuntimePlatform.Android, AdAnswer.Error, 0f)]
        [InlineData(RuntimePlatform.Android, AdAnswer.Fill, 0f)]
        [InlineData(RuntimePlatform.Android, AdAnswer.None, 10f)]
        [InlineData(RuntimePlatform.LinuxPlayer, AdAnswer.Fill, 0f)]
        public void AdAnswerDecidesWhenTheSplashNavigates(RuntimePlatform platform, AdAnswer answer, float timeout)
        {
            var log = GameRun.Start(platform);
            AdNetwork.Answer = answer;
            GameRun.Load("Splash");
            // An error or a fill lets the splash leave within a second. With no answer it waits
            // out a 10-second timeout. Even at timeout + 1 the splash is still loaded, and 0.4
            // seconds later it has moved on.
            Player.Wait(timeout + 1f);
            Assert.Equal(new[] { "Splash" }, Host.LoadedScenes);
            Player.Wait(0.4f);
            Assert.Equal(new[] { "GuideScene" }, Host.LoadedScenes);
            // Only a filled request on Android shows and closes a fullscreen ad.
            var shown = platform == RuntimePlatform.Android && answer == AdAnswer.Fill;
            Assert.Equal(shown, log.ToString().Contains("AdManager fullscreen opened."));
            Assert.Equal(shown, log.ToString().Contains("AdManager fullscreen closed."));
        }

        [Fact]
        public void FirstLaunchShowsTheTutorialThenLaterLaunchesGoStraightToTheGame()
        {
            var data = GameRun.NewDataPath();
            GameRun.Start(dataPath: data);
            GameRun.Load("Splash");
            // The first launch goes to the tutorial and records LaunchTimes 1.
            Player.Wait(1.4f);
            Assert.Equal(new[] { "GuideScene" }, Host.LoadedScenes);
            Assert.Equal(1, SharedModel.Instance.LaunchTimes);
            // The tutorial is still showing at 15.9 seconds and has handed over to birthplace by
            // 16.4 seconds.
            Player.Wait(14.5f);
            Assert.Equal(new[] { "GuideScene" }, Host.LoadedScenes);
            Player.Wait(0.5f);
            Assert.Equal(new[] { "birthplace", "GameScene" }, Host.LoadedScenes);

            // A second run on the same data path sees the saved launch count. It skips the
            // tutorial and records LaunchTimes 2.
            GameRun.Start(dataPath: data);
            GameRun.Load("Splash");
            Player.Wait(1.4f);
            Assert.Equal(new[] { "birthplace", "GameScene" }, Host.LoadedScenes);
            Assert.Equal(2, SharedModel.Instance.LaunchTimes);
        }

        [Theory]
        [InlineData("", "Game resources loading")]
        [InlineData("utm_source=zombie_vr_sonic", "We are comfirming your rewards, please waiting")]
        public void WaitingTextCyclesItsDots(string referrer, string message)
        {
            // With no ad answer the splash keeps waiting, so the text animates through all 75
            // frames.
            GameRun.Start(RuntimePlatform.Android, referrer);
            AdNetwork.Answer = AdAnswer.None;
            GameRun.Load("Splash");
            var tips = Object.FindObjectsOfType<SplashSceneController>().Single().WaitingTips;
            var shown = new List<string>();
            for (var i = 0; i < 75; i++)
            {
                Player.Wait(Player.FrameTime);
                // Only changes are recorded, so shown holds the sequence of distinct texts rather
                // than one entry per frame.
                if (shown.Count == 0 || shown.Last() != tips.text)
                {
                    shown.Add(tips.text);
                }
            }
            // The dots cycle through one, two, three and none, then start over. The message
            // depends on the referrer.
            Assert.Equal(new[] { ".", "..", "...", "", "." }.Select(dots => message + dots), shown);
        }
    }
}
