/*
 * Drives a running game through its wave timeline. Zombies appear with names carrying their spawn
 * index at fixed times. The wave counter rises only once every zombie of the wave is dead, after
 * which the game enters a rest state with its own background clip before the next wave spawns. The
 * second test kills everything until the private spawn index passes the last config entry. It then
 * checks that no error is logged and that aiming still kills.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WaveTests
    {
        [Fact]
        public void WavesSpawnOnTheTimelineAndAdvanceOnlyWhenEveryZombieIsDead()
        {
            var game = GameRun.Game();
            Player.Look(90, 0);
            Assert.Equal(GameState.Playing, SharedModel.Instance.GameState);
            Assert.Same(game.BattleBackground, game.BackgroundAudioSource.clip);
            var first = Assert.Single(Arena.Alive());
            Assert.Equal("Walker_0", first.name);
            // Compared to one decimal place, the first walker starts at the depth of the first
            // walk-out place.
            Assert.Equal(game.ZombieWalkOutPlaces[0].position.z, first.transform.position.z, 1);

            Player.Wait(4.1f);
            var wave = Arena.Alive();
            Assert.Equal(new[] { "Crawler_2", "Walker_0", "Walker_1" }, wave.Select(z => z.name).OrderBy(n => n));
            Arena.Kill(wave[0]);
            Arena.Kill(wave[1]);
            // With one zombie of the wave still alive, a further second of play must not advance
            // the wave.
            Player.Wait(1);
            Assert.Equal(1, SharedModel.Instance.CurrentWave);

            Arena.Kill(wave[2]);
            Player.Wait(0.1f);
            Assert.Equal(2, SharedModel.Instance.CurrentWave);
            Assert.Equal(2, SharedModel.Instance.HistoryWave);
            Assert.Equal(GameState.WaitForNextWave, SharedModel.Instance.GameState);
            Assert.Same(game.RestBackground, game.BackgroundAudioSource.clip);
            // 4.7 s into the rest nothing has spawned; 0.4 s later play resumes with Rockstar_3
            // alone.
            Player.Wait(4.7f);
            Assert.Empty(Arena.Alive());
            Player.Wait(0.4f);
            Assert.Equal(GameState.Playing, SharedModel.Instance.GameState);
            Assert.Equal("Rockstar_3", Assert.Single(Arena.Alive()).name);
        }

        [Fact]
        public void AfterTheLastEntrySpawnsNothingFailsAndTheGunStillKills()
        {
            var game = GameRun.Game(out var log);
            // Reads the private wave list and spawn index by name; the loop ends once the index
            // has moved past every entry.
            var entries = GameRun.Private<List<WaveConfigModel>>(game, "_waveList").Count;
            while (GameRun.Private<int>(game, "_zombieIndex") < entries)
            {
                // A falling rockstar can't be hit until it stands up.
                Arena.Alive().Where(z => z.GetComponentsInChildren<CapsuleCollider>()[0].enabled).ToList().ForEach(Arena.Kill);
                Player.Wait(1);
            }
            // Five more seconds after the last entry must not log any error.
            Player.Wait(5);
            Assert.DoesNotContain("Error", log.ToString());

            var kills = SharedModel.Instance.CurrentKill;
            var last = Arena.Alive().Last();
            // Keeping the view on the last survivor for six seconds is expected to kill it and add
            // exactly one kill.
            Player.Look(last.name);
            Player.Wait(6);
            Assert.True(last.IsDied);
            Assert.Equal(kills + 1, SharedModel.Instance.CurrentKill);
        }
    }
}
