/*
 * Drives the gun by gaze: the player looks at a named part of a zombie and lets time pass. The
 * tests then check the zombie's Hp, the bullet holes, the kill counts, the range and lock rules,
 * and the sounds of a reload. Walker_0 starts with 30 Hp, and each body shot takes 10.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShootingTests
    {
        [Fact]
        public void GazedZombieIsShotUntilItDiesAndTheKillCounts()
        {
            var game = GameRun.Game();
            var walker = Arena.Zombie<ZombieActionController>("Walker_0");
            Player.Look("Walker_0/Head");
            Player.Wait(0.2f);
            // A head shot does 10 damage times the head-shot ratio of 2, leaving 30 - 20 = 10 Hp.
            Assert.Equal(30 - 10 * 2, walker.Properties.Hp);
            Assert.Single(Object.FindObjectsOfType<BulletHoleController>());
            Assert.True(game.LeftCrosshair.Animator.GetCurrentAnimatorStateInfo(0).IsName("shoot"));

            Player.Look("Walker_0/Body");
            // One body shot takes the remaining 10. The kill is counted in both the current and
            // history totals, and no bullet hole remains.
            Player.Wait(0.35f);
            Assert.True(walker.IsDied);
            Assert.Equal(1, SharedModel.Instance.CurrentKill);
            Assert.Equal(1, SharedModel.Instance.HistoryKill);
            Assert.Empty(Object.FindObjectsOfType<BulletHoleController>());
        }

        [Fact]
        public void GunWaitsForTheLockAndForTheTargetInRange()
        {
            GameRun.Game();
            var walker = Arena.Zombie<ZombieActionController>("Walker_0");
            // GunConfigs is static, so this change affects ConfigModel directly. With a range of 5
            // the walker is out of range, and a full second of gaze does no damage.
            ConfigModel.GunConfigs[(int)GunType.DesertEagle].Range = 5;
            Player.Look("Walker_0");
            Player.Wait(1);
            Assert.Equal(30, walker.Properties.Hp);

            ConfigModel.GunConfigs[(int)GunType.DesertEagle].Range = 40;
            Player.Look(90, 0);
            Player.Wait(0.1f);
            Player.Look("Walker_0");
            // After looking away and back, the first two frames only lock on. A shot lands within
            // the next three frames, taking Hp from 30 to 20.
            Player.Wait(2 * Player.FrameTime);
            Assert.Equal(30, walker.Properties.Hp);
            Player.Wait(3 * Player.FrameTime);
            Assert.Equal(20, walker.Properties.Hp);
        }

        [Fact]
        public void EmptyClipReloadsBeforeTheGunFiresAgain()
        {
            GameRun.Game();
            var gun = Player.Find("DesertEagle").GetComponent<GunController>();
            // The large Hp keeps the walker alive through every shot.
            Arena.Zombie<ZombieActionController>("Walker_0").Properties.Hp = 1000;
            Player.Look("Walker_0");
            // Within 2.6 seconds the gun fires seven times and then ejects the magazine.
            Player.Wait(2.6f);
            Assert.Equal(7, gun.AudioSource.Played.Count(c => c == gun.FireSoundEffect));
            Assert.Contains(gun.MagoutSoundEffect, gun.AudioSource.Played);

            // During the next 1.4 seconds no shot is fired and the new magazine goes in. Within
            // one more second firing resumes.
            Player.Wait(1.4f);
            Assert.Equal(7, gun.AudioSource.Played.Count(c => c == gun.FireSoundEffect));
            Assert.Contains(gun.MaginSoundEffect, gun.AudioSource.Played);
            Player.Wait(1);
            Assert.True(gun.AudioSource.Played.Count(c => c == gun.FireSoundEffect) > 7);
        }
    }
}
