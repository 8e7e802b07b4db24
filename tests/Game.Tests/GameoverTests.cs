/*
 * Shows that the game-over buttons answer a two-second gaze, whether it ends in a restart or a
 * return to birthplace.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GameoverTests
    {
        [Fact]
        public void TwoSecondGazeOnPlayRestartsAndOnQuitGoesBackToBirthplace()
        {
            var game = GameRun.Game();
            Player.Look(90, 0);
            Arena.Crystal().BeAttacked(null, Vector3.zero, 1000);
            Player.Wait(3.1f);
            Player.Look("Left/Play");
            Player.Wait(1);
            // timeScale is already 0 here, yet one second of gaze fills half the loader, so the
            // gaze timer runs on unscaled time. The check is to one decimal place.
            Assert.Equal(0.5f, Player.Find("CrosshairLeft/Loading").GetComponent<Image>().fillAmount, 1);
            Assert.Equal(0, Time.timeScale);
            Player.Wait(1.1f);
            Assert.Equal(1, Time.timeScale);
            Assert.False(game.GameoverLayer.activeSelf);
            Assert.False(Arena.Crystal().IsDied);

            Arena.Crystal().BeAttacked(null, Vector3.zero, 1000);
            Player.Wait(3.1f);
            var main = MainController.Instance;
            Player.Look("Left/Quit");
            Player.Wait(2.2f);
            // Quit reloads birthplace, so a new MainController and a new GameSceneController
            // replace the old ones.
            Assert.Equal(new[] { "birthplace", "GameScene" }, Host.LoadedScenes);
            Assert.NotSame(main, MainController.Instance);
            Assert.NotSame(game, GameSceneController.Instnace);
        }
    }
}
