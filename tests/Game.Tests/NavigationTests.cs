/*
 * Checks MainController's scene stack using two probe scenes registered with the host. Each probe
 * is a BaseSceneController that counts its OnView, OnFocus and back-key calls, and _a and _b hold
 * the latest instances the host created. StartAtBirthplace loads birthplace, which brings up
 * GameScene. Go and StartAtBirthplace both wait two frames so that the navigation and its
 * callbacks have run before the asserts.
 */
using Example;
using UnityEngine;
using UnityFramework.Controllers;
using Xunit;

namespace Game.Tests
{
    public class NavigationTests
    {
        private class ProbeScene : BaseSceneController
        {
            public int Views, Focuses, BackKeys;

            public override void OnView()
            {
                Views++;
            }

            public override void OnFocus()
            {
                Focuses++;
            }

            public override void OnBackKeyPressed()
            {
                BackKeys++;
            }
        }

        private static ProbeScene _a, _b;

        private static MainController StartAtBirthplace(string data = null)
        {
            GameRun.Start(dataPath: data);
            // Each factory stores the new probe in a static field, so the test can reach the
            // instance the host creates when it loads that scene.
            Host.RegisterScene("ProbeA", () => _a = new GameObject("ProbeA").AddComponent<ProbeScene>());
            Host.RegisterScene("ProbeB", () => _b = new GameObject("ProbeB").AddComponent<ProbeScene>());
            GameRun.Load("birthplace");
            Player.Wait(2 * Player.FrameTime);
            return MainController.Instance;
        }

        private static void Go(string scene, bool popup = false)
        {
            MainController.Instance.NavigateTo(scene, popup);
            Player.Wait(2 * Player.FrameTime);
        }

        [Fact]
        public void BirthplaceRegistersGameSceneAndNavigatesAwayAndBack()
        {
            var main = StartAtBirthplace();
            Assert.Equal(new[] { "birthplace", "GameScene" }, Host.LoadedScenes);
            Assert.Equal("GameScene", main.CurrentScene);
            var game = GameSceneController.Instnace.gameObject;

            // The first visit loads ProbeA, deactivates GameScene and calls OnView once.
            Go("ProbeA");
            Assert.Equal(new[] { "birthplace", "GameScene", "ProbeA" }, Host.LoadedScenes);
            Assert.Equal("ProbeA", main.CurrentScene);
            Assert.False(game.activeSelf);
            Assert.Equal(1, _a.Views);

            // Going back reactivates GameScene and deactivates ProbeA without unloading it.
            main.GoBack();
            Assert.Equal("GameScene", main.CurrentScene);
            Assert.True(game.activeSelf);
            Assert.False(_a.gameObject.activeSelf);

            // A second visit reuses the loaded scene, so no fourth load happens. OnView and
            // OnFocus each count 2, one for each visit.
            Go("ProbeA");
            Assert.Equal(3, Host.LoadedScenes.Count);
            Assert.Equal(2, _a.Views);
            Assert.Equal(2, _a.Focuses);
            // Escape reaches only the current scene's OnBackKeyPressed.
            Host.PressKey(KeyCode.Escape);
            Player.Wait(Player.FrameTime);
            Assert.Equal(1, _a.BackKeys);

            // Navigating to the scene that is already current leaves it active.
            Go("ProbeA");
            Assert.True(_a.gameObject.activeSelf);
        }

        [Fact]
        public void PopupLeavesTheSceneBelowAndGoingBackOnlyFocusesIt()
        {
            var main = StartAtBirthplace();
            Go("ProbeA");
            // A popup is stacked on top, so ProbeA stays active below it.
            Go("ProbeB", true);
            Assert.True(_a.gameObject.activeSelf);
            Assert.True(_b.IsPopup);

            // Leaving the popup hides ProbeB and only focuses ProbeA. Views stay at 1 and Focuses
            // rise from 1 to 2.
            main.GoBack();
            Assert.Equal("ProbeA", main.CurrentScene);
            Assert.False(_b.gameObject.activeSelf);
            Assert.Equal(1, _a.Views);
            Assert.Equal(2, _a.Focuses);

            // No frames are waited here, and both scenes are active right after the call.
            main.NavigateTo("ProbeB", true);
            Assert.True(_a.gameObject.activeSelf && _b.gameObject.activeSelf);
        }

        [Fact]
        public void FirstPauseIsSwallowedThenPauseSavesAndResumeFocuses()
        {
            var data = GameRun.NewDataPath();
            var main = StartAtBirthplace(data);
            Go("ProbeA");
            main.Shared.HistoryWave = 7;
            // The first pause does not save. Resuming focuses ProbeA again, and only the second
            // pause writes the shared model.
            Host.Pause(true);
            Assert.False(PlayerPrefs.HasKey("__data/__SharedModel"));
            Host.Pause(false);
            Assert.Equal(2, _a.Focuses);
            Host.Pause(true);
            Assert.True(PlayerPrefs.HasKey("__data/__SharedModel"));

            // A new run on the same data path reads back the saved HistoryWave of 7.
            GameRun.Start(dataPath: data);
            GameRun.Load("birthplace");
            Assert.Equal(7, MainController.Instance.Shared.HistoryWave);
        }

        [Fact]
        public void LoadingBirthplaceAgainReplacesTheMainController()
        {
            var log = GameRun.Start();
            GameRun.Load("birthplace");
            Player.Wait(2 * Player.FrameTime);
            var first = MainController.Instance;
            // Reloading birthplace replaces the controller but keeps only the two scenes loaded,
            // and logs no error.
            GameRun.Load("birthplace");
            Player.Wait(2 * Player.FrameTime);
            Assert.NotSame(first, MainController.Instance);
            Assert.Equal("GameScene", MainController.Instance.CurrentScene);
            Assert.Equal(new[] { "birthplace", "GameScene" }, Host.LoadedScenes);
            Assert.DoesNotContain("Error", log.ToString());
        }
    }
}
