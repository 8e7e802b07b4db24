/*
 * Checks two scenery behaviours once the game scene is running. The billboard turns to match the
 * head's orientation, and the exit sign switches between its two textures over time.
 */
using Assets.Scripts.Controllers;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SceneryTests
    {
        [Fact]
        public void BillboardFacesTheCameraAndTheExitSignBlinks()
        {
            GameRun.Game();
            // The head is given a tilted pose. After 0.1 seconds the billboard's forward and up
            // vectors match the head's to within 1e-3.
            Cardboard.SDK.HeadPose.Orientation = Quaternion.Euler(-10, 30, 20);
            Player.Wait(0.1f);
            var billboard = Player.Find("Billboard");
            var head = Player.Find("GameSceneCardboard/Head");
            Assert.True(Vector3.Distance(head.forward, billboard.forward) < 1e-3f);
            Assert.True(Vector3.Distance(head.up, billboard.up) < 1e-3f);

            var exit = Player.Find("ExitSign").GetComponent<ExitTextureController>();
            var renderer = exit.GetComponent<Renderer>();
            Assert.Same(exit.ExitTexture_01, renderer.material.mainTexture);
            // The texture switches to the second one by 0.7 seconds and is back to the first by
            // 1.3 seconds.
            Player.Wait(0.7f);
            Assert.Same(exit.ExitTexture_02, renderer.material.mainTexture);
            Player.Wait(0.6f);
            Assert.Same(exit.ExitTexture_01, renderer.material.mainTexture);
        }
    }
}
