/*
 * Covers small utilities against the test host. It checks the AudioManager singleton and its
 * preloaded clip cache, and MessageBox closing while game time is paused. It also checks the
 * Vector3.ToRect extension and the CanvasScaler setting in the birthplace scene chosen from screen
 * shape. The test that changes the host screen size restores 1280x720 in finally, so later tests
 * see the default.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.Utilites;
using Xunit;

namespace Game.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void AudioManagerPlaysPreloadedClipsMutesAndStaysSingle()
        {
            GameRun.Start();
            var source = new GameObject("Audio").AddComponent<AudioManager>().GetComponent<AudioSource>();
            // One frame lets the manager initialise before its static methods are called.
            Player.Wait(Player.FrameTime);
            var click = AudioClip.Create("click", 4410, 1, 44100, false);
            Host.RegisterAsset("Audios/click", click);
            AudioManager.PreLoad("click");
            // Removing the asset before playing shows PlayOnShoot uses the clip cached by PreLoad
            // rather than loading it again.
            Host.RegisterAsset("Audios/click", null);
            AudioManager.PlayOnShoot("click");
            Assert.Same(click, source.Played.Single());
            AudioManager.Mute();
            Assert.True(source.mute);
            AudioManager.UnMute();
            Assert.False(source.mute);
            // A second AudioManager while one exists is expected to throw.
            Assert.ThrowsAny<Exception>(() => new GameObject("Audio2").AddComponent<AudioManager>());
        }

        [Fact]
        public void MessageBoxesShowTheirTextAndCloseAfterThreeSecondsWhilePaused()
        {
            GameRun.Start();
            // Game time is frozen, yet the boxes are expected to close after three seconds of
            // waiting.
            Time.timeScale = 0;
            MessageBox.Show("one");
            MessageBox.Show("two");
            var boxes = UnityEngine.Object.FindObjectsOfType<MessageBox>();
            Assert.Equal(new[] { "one", "two" }, boxes.Select(b => b.Message.text));
            Assert.NotSame(boxes[0].Message, boxes[1].Message);
            Player.Wait(2.9f);
            // Unity's overloaded == reports destroyed objects as null, which is how these checks
            // see the boxes closing.
            Assert.True(boxes[0] != null);
            Player.Wait(0.2f);
            Assert.True(boxes[0] == null && boxes[1] == null);
        }

        [Fact]
        public void ToRectCentresTheRectOnTheVector()
        {
            // Centre (100, 50) with width 40 and height 20 gives x = 100 - 40/2 = 80 and y = 50 -
            // 20/2 = 40.
            Assert.Equal(new Rect(80, 40, 40, 20), new Vector3(100, 50, 0).ToRect(40, 20));
        }

        [Theory]
        [InlineData(1280, 720, 1f)]
        [InlineData(1024, 768, 0f)]
        public void CanvasScalerMatchesHeightOnScreensAtLeastAsWideAsItsReference(int width, int height, float match)
        {
            GameRun.Start();
            Host.ScreenWidth = width;
            Host.ScreenHeight = height;
            try
            {
                GameRun.Load("birthplace");
                Player.Wait(Player.FrameTime);
                var scaler = GameObject.Find("GameScene/Canvas").GetComponent<CanvasScaler>();
                // Overwriting the value shows the scaler re-applies its own choice on the next
                // frame: 1280x720 (ratio about 1.78) yields 1, 1024x768 (about 1.33) yields 0.
                scaler.matchWidthOrHeight = 0.5f;
                Player.Wait(Player.FrameTime);
                Assert.Equal(match, scaler.matchWidthOrHeight);
            }
            finally
            {
                Host.ScreenWidth = 1280;
                Host.ScreenHeight = 720;
            }
        }
    }
}
