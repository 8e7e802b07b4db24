/*
 * Checks zombie behaviour in a running game through timed waits. A walker reaches the crystal and
 * damages it on a cooldown, then plays a death animation, sinks and is destroyed. The crawler and
 * rockstar go through their entry animations before their navigation agents take over. A spitter
 * splatters the screen, and only one ranged zombie exists at a time. The assertions depend on the
 * wait lengths matching the game's timings.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ZombieTests
    {
        [Fact]
        public void WalkerHitsTheCrystalOnItsCooldownThenDiesAndSinksAway()
        {
            GameRun.Game();
            Player.Look(90, 0);
            var walker = Arena.Zombie<ZombieActionController>("Walker_0");
            var crystal = Arena.Crystal();
            Player.Wait(2.1f);
            // The other first-wave zombies are killed as they appear, leaving Walker_0 to reach
            // the crystal.
            Arena.Kill(Arena.Zombie<ZombieActionController>("Walker_1"));
            Player.Wait(2);
            Arena.Kill(Arena.Zombie<ZombieActionController>("Crawler_2"));
            Player.Wait(6);
            // Within 2 units of the crystal, hp below 100 shows at least one hit has landed.
            Assert.True(Vector3.Distance(walker.transform.position, crystal.transform.position) <= 2);
            var hp = GameRun.Private<float>(crystal, "_currentHp");
            Assert.True(hp < 100);
            Player.Wait(2);
            // Two seconds later hp has dropped by exactly 5, one more hit on the cooldown.
            Assert.Equal(hp - 5, GameRun.Private<float>(crystal, "_currentHp"));

            Arena.Kill(walker);
            // 4.9 s after the kill it is in death1 or death2 at y 0; 1.3 s later it is destroyed,
            // which Unity's == reports as null.
            Player.Wait(4.9f);
            Assert.True(walker.Animator.GetCurrentAnimatorStateInfo(0).IsName("death1") || walker.Animator.GetCurrentAnimatorStateInfo(0).IsName("death2"));
            Assert.Equal(0, walker.transform.position.y, 2);
            Player.Wait(1.3f);
            Assert.True(walker == null);
        }

        [Fact]
        public void CrawlerAndRockstarRunTheirAnimationBehaviours()
        {
            GameRun.Game();
            Player.Look(90, 0);
            Player.Wait(5.1f);
            var crawler = Arena.Zombie<ZombieActionController>("Crawler_2");
            // About 5.1 s in, the crawler is still below ground at y -1.8 near z 7; 2.2 s later it
            // is at ground level with its agent enabled.
            Assert.Equal(-1.8f, crawler.transform.position.y, 2);
            Assert.InRange(crawler.transform.position.z, 6.8f, 7.2f);
            Player.Wait(2.2f);
            Assert.Equal(0, crawler.transform.position.y, 2);
            Assert.True(crawler.NavMeshAgent.enabled);

            Arena.Alive().ForEach(Arena.Kill);
            Player.Wait(5.2f);
            var rockstar = Arena.Zombie<ZombieActionController>("Rockstar_3");
            // The rockstar's first capsule collider stays off through its fall and getting up,
            // during which it reaches z 12 to 14 and settles at y 0.2.
            Assert.False(rockstar.GetComponentsInChildren<CapsuleCollider>()[0].enabled);
            Player.Wait(1.4f);
            Assert.InRange(rockstar.transform.position.z, 12, 14);
            Player.Wait(1.5f);
            Assert.Equal(0.2f, rockstar.transform.position.y, 2);
            Player.Wait(2);
            Assert.True(rockstar.GetComponentsInChildren<CapsuleCollider>()[0].enabled);
            // Once the collider is on it walks at speed 2 and closes on the crystal within half a
            // second.
            Assert.Equal(2, rockstar.NavMeshAgent.speed);
            var distance = Vector3.Distance(rockstar.transform.position, Arena.Crystal().transform.position);
            Player.Wait(0.5f);
            Assert.True(Vector3.Distance(rockstar.transform.position, Arena.Crystal().transform.position) < distance);
        }

        [Fact]
        public void SpitterThrowsAtTheScreenOnceIdleAndOnlyOneLivesAtATime()
        {
            var game = GameRun.Game();
            Player.Look(90, 0);
            // Past the first wave, the spitter spawns and sets ExistRangedZombie.
            Arena.ReachWaveTwo();
            Player.Wait(1.5f);
            var spitter = Arena.Zombie<RangedZombieActionController>("Spitter_4");
            Assert.True(game.ExistRangedZombie);
            Player.Wait(1.5f);
            // Both screen splatter images are shown 1.5 s after the spitter is found.
            Assert.True(Player.Find("greenshiteffect_2_L").GetComponent<UnityEngine.UI.Image>().enabled);
            Assert.True(Player.Find("greenshiteffect_2_R").GetComponent<UnityEngine.UI.Image>().enabled);

            Player.Wait(1.5f);
            // A further 1.5 s on, exactly one ranged zombie still exists; killing it clears the
            // flag at once, without waiting a frame.
            Assert.Single(Object.FindObjectsOfType<RangedZombieActionController>());
            Arena.Kill(spitter);
            Assert.False(game.ExistRangedZombie);
        }
    }
}
