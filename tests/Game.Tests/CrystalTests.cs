/*
 * Hits the crystal directly and checks its bar, its warning tips, and the game over that follows
 * its death. Colours builds the expected tint of every Kedu segment: the first broken ones in
 * BrokenColor and the rest in the lit colour.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CrystalTests
    {
        [Fact]
        public void SegmentsRecolourByThirdsTheTipsShowOnceAndTheExplosionEndsTheGame()
        {
            var game = GameRun.Game();
            Player.Look(90, 0);
            var crystal = Arena.Crystal();
            // After 40 damage, three segments are broken and the rest turn to the warning colour,
            // and the danger tips stay off.
            crystal.BeAttacked(null, Vector3.zero, 40);
            Assert.Equal(Colours(crystal, 3, crystal.WarningColor), crystal.Kedu.Select(k => k.material.GetColor("_TintColor")));
            Assert.False(crystal.DangerousTips[0].enabled);

            // After 75 in total, six segments are broken, the colour switches to the danger
            // colour, and the tips turn on.
            crystal.BeAttacked(null, Vector3.zero, 35);
            Assert.Equal(Colours(crystal, 6, crystal.DangerousColor), crystal.Kedu.Select(k => k.material.GetColor("_TintColor")));
            Assert.True(crystal.DangerousTips[0].enabled);
            Assert.True(crystal.DangerousTips[1].GetBool("IsDangerous"));
            // The flag is cleared by hand, and the further hit leaves it false, so the tip is
            // raised only once.
            crystal.DangerousTips[1].SetBool("IsDangerous", false);
            crystal.BeAttacked(null, Vector3.zero, 12);
            Assert.False(crystal.DangerousTips[1].GetBool("IsDangerous"));

            // 107 damage in total kills the crystal.
            crystal.BeAttacked(null, Vector3.zero, 20);
            Assert.True(crystal.IsDied);
            // After 1.6 seconds the body is hidden but the game over layer is not yet shown. By
            // 3.1 seconds the game is paused at timeScale 0 with the gray effect on, and the
            // shared model has been saved.
            Player.Wait(1.6f);
            Assert.False(crystal.Body.activeSelf);
            Assert.False(game.GameoverLayer.activeSelf);
            Player.Wait(1.5f);
            Assert.True(game.GameoverLayer.activeSelf);
            Assert.True(game.GrayScreenEffect.enabled);
            Assert.Equal(0, Time.timeScale);
            Assert.False(game.LeftCrosshair.gameObject.activeSelf);
            Assert.True(PlayerPrefs.HasKey("SharedStorage/__SharedModel"));
        }

        private static Color[] Colours(CrystalController crystal, int broken, Color lit)
        {
            return Enumerable.Range(0, crystal.Kedu.Length).Select(i => i < broken ? crystal.BrokenColor : lit).ToArray();
        }
    }
}
