/*
 * Tests the game's tracking sender through its log lines and TrackingProxy. A send that fails
 * while the endpoint refuses connections is retried sixty seconds later. Queued URLs go out
 * strictly one after another. A queue still pending at quit is written to the data path and sent
 * on the next run. WaitFor advances game time and also sleeps real time, because the HTTP exchange
 * completes outside game time.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TrackingTests
    {
        /// <summary>
        /// Log prefixes the tests count; Sent matches every send attempt, whatever its URL.
        /// </summary>
        private const string Sent = "#### Track http", Failed = "#### Track send failed", Succeeded = "#### Track send successfully.";

        /// <summary>
        /// Frames (0.2 s of game time each) until the log holds the text that many times; the
        /// request completes on real time, so each step also waits a little.
        /// </summary>
        private static void WaitFor(StringWriter log, string text, int times = 1)
        {
            // At most 250 steps, about 5 s of sleep and 50 s of game time, before the count is
            // checked; overshooting the wanted count also fails.
            for (var i = 0; i < 250 && Count(log, text) < times; i++)
            {
                Thread.Sleep(20);
                Player.Wait(0.2f);
            }
            Assert.Equal(times, Count(log, text));
        }

        private static int Count(StringWriter log, string text)
        {
            return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
        }

        [Fact]
        public void FailedLoginIsSentAgainSixtySecondsLater()
        {
            var log = GameRun.Start();
            GameRun.Load("Splash");
            WaitFor(log, Failed);
            using (var endpoint = new TrackingProxy())
            {
                // The endpoint is up now, but with 59 s elapsed after the failure no retry has
                // been sent yet.
                Player.Wait(59f);
                Assert.Equal(1, Count(log, Sent));
                Assert.Empty(endpoint.Requests);
                // Crossing the sixty-second mark triggers the retry: the second Sent line and the
                // proxy's only request.
                WaitFor(log, Succeeded);
                Assert.Equal(2, Count(log, Sent));
                Assert.StartsWith("GET http://tracking.example/v1/Login?", endpoint.Requests.Single());
            }
        }

        [Fact]
        public void QueuedUrlsAreSentOneAtATime()
        {
            using (var endpoint = new TrackingProxy())
            {
                var log = GameRun.Start();
                GameRun.Load("Splash");
                // One frame lets the startup login queue first, so it becomes Requests[0] and the
                // two manual logins follow it.
                Player.Wait(Player.FrameTime);
                AeTracker.Login("second");
                AeTracker.Login("third");
                WaitFor(log, Succeeded, 3);
                // Maps each tracking line to "send" or its trimmed text, so the expected send,
                // success, send, success order shows that no send starts before the previous one
                // succeeded.
                var steps = log.ToString().Split('\n').Where(l => l.StartsWith("#### Track ")).Select(l => l.StartsWith(Sent) ? "send" : l.Trim());
                Assert.Equal(Enumerable.Repeat(new[] { "send", Succeeded }, 3).SelectMany(s => s), steps);
                Assert.Contains("ChannelId=second", endpoint.Requests[1]);
                Assert.Contains("ChannelId=third", endpoint.Requests[2]);
            }
        }

        [Fact]
        public void QueueIsSavedOnQuitAndSentOnTheNextRun()
        {
            var data = GameRun.NewDataPath();
            var log = GameRun.Start(dataPath: data);
            GameRun.Load("Splash");
            WaitFor(log, Failed);
            AeTracker.Login("kept");
            Host.Quit();
            // The saved queue file holds two lines, one per unsent URL: the failed startup login
            // and the kept login.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(data, "__trackingdata")).Length);

            using (var endpoint = new TrackingProxy())
            {
                // Same data path, so this run loads the saved queue; its own startup login and the
                // saved entries together yield three successes.
                log = GameRun.Start(dataPath: data);
                GameRun.Load("Splash");
                WaitFor(log, Succeeded, 3);
                Assert.Contains("ChannelId=kept", endpoint.Requests[1]);
            }
        }
    }
}
